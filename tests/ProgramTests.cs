/*
 * Starts the Small Basic program on its own thread and feeds key presses to its window. It then
 * closes the window and summarises the lines left in GraphicsWindow.Lines, so each test checks the
 * drawing a key sequence produces.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.SmallBasic.Library;
using Xunit;

public class ProgramTests
{
    // Gives the count of grey lines, then where each green line ends.
    private static string Run(params Keys[] keys)
    {
        var program = new Thread(_SmallBasicProgram._Main);
        program.Start();
        // Blocks until Application.Run on the program thread has shown the window.
        SpinWait.SpinUntil(() => Application.OpenForms.Count > 0);
        var window = Application.OpenForms[0];
        foreach (var key in keys)
        {
            // OnKeyUp is protected, so it is bound by reflection and run on the window's own
            // thread through Invoke.
            window.Invoke(Delegate.CreateDelegate(typeof(Action<KeyEventArgs>), window, "OnKeyUp"), new KeyEventArgs(key));
        }
        window.Invoke((Action)window.Close);
        // Closing the form ends Application.Run, so _Main returns; Lines stays readable afterwards
        // because only Open replaces it.
        program.Join();
        var lines = GraphicsWindow.Lines;
        return lines.Count(line => line.Pen.Color == Color.Gray) + string.Concat(lines.Where(line => line.Pen.Color == Color.Green).Select(line => $" {line.To.X:0},{line.To.Y:0}"));
    }

    [Fact]
    public void StartDrawsGridAndUnusedKeyDrawsNothing()
    {
        // Space triggers nothing, leaving only the grey grid.
        Assert.Equal("44", Run(Keys.Space));
    }

    [Fact]
    public void UpMovesOneCellOrCornerToCorner()
    {
        Assert.Equal("44 300,210 330,180", Run(Keys.Up, Keys.Right, Keys.Up));
    }

    [Fact]
    public void LeftAndRightTurnFortyFiveDegrees()
    {
        Assert.Equal("44 270,210 300,180", Run(Keys.Left, Keys.Up, Keys.Right, Keys.Right, Keys.Up));
    }

    [Fact]
    public void DeleteWipesTurtleLinesAndLeavesGrid()
    {
        Assert.Equal("44 300,180", Run(Keys.Up, Keys.Delete, Keys.Up));
    }
}
