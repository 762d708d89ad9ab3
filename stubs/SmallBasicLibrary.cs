// Stand-in for Microsoft.SmallBasic.Library, which no registry serves: what src/program.cs calls.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.SmallBasic.Library;

public delegate void SmallBasicCallback();

public struct Primitive
{
    private object value;

    public static implicit operator Primitive(double number) => new Primitive { value = number };
    public static implicit operator Primitive(string text) => new Primitive { value = text };
    /// <summary>
    /// A text value throws InvalidCastException in this stub, unlike Small Basic, which reads
    /// non-numeric text as 0.
    /// </summary>
    public static implicit operator double(Primitive primitive) => (double)primitive.value;
    public static Primitive operator +(Primitive left, Primitive right) => (left.value, right.value) is (double a, double b) ? a + b : $"{left}{right}";
    public static bool operator ==(Primitive left, Primitive right) => left.ToString() == right.ToString();
    public static bool operator !=(Primitive left, Primitive right) => !(left == right);
    public static bool ConvertToBoolean(bool condition) => condition;
    public override string ToString() => $"{value}";
}

public static class Math
{
    public static Primitive Round(double number) => System.Math.Round(number);
    public static Primitive Abs(double number) => System.Math.Abs(number);
    public static Primitive Remainder(double dividend, double divisor) => dividend % divisor;
    public static Primitive SquareRoot(double number) => System.Math.Sqrt(number);
    public static Primitive Power(double baseNumber, double exponent) => System.Math.Pow(baseNumber, exponent);
}

public static class GraphicsWindow
{
    internal static Form Window;
    internal static List<(string Name, Pen Pen, PointF From, PointF To)> Lines;
    private static Pen pen = Pens.Black;

    public static event SmallBasicCallback KeyUp;
    public static Primitive Width => Window.ClientSize.Width;
    public static Primitive Height => Window.ClientSize.Height;
    public static Primitive LastKey { get; private set; }
    public static Primitive Title { set => Window.Text = $"{value}"; }
    public static Primitive CanResize { set => Window.FormBorderStyle = value == "false" ? FormBorderStyle.FixedSingle : FormBorderStyle.Sizable; }
    public static Primitive PenColor { set => pen = new Pen(Color.FromName($"{value}"), pen.Width); }
    public static Primitive PenWidth { set => pen = new Pen(pen.Color, (float)value); }
    public static void DrawLine(Primitive x1, Primitive y1, Primitive x2, Primitive y2) => AddLine(null, new PointF((float)x1, (float)y1), new PointF((float)x2, (float)y2));

    internal static void AddLine(string name, PointF from, PointF to)
    {
        Lines.Add((name, pen, from, to));
        Window.Invalidate();
    }

    internal static void Open()
    {
        Window = new Form { ClientSize = new Size(624, 442) };
        Lines = [];
        KeyUp = null;
        Window.KeyUp += (sender, e) =>
        {
            LastKey = e.KeyCode.ToString();
            KeyUp?.Invoke();
        };
        Window.Paint += (sender, e) =>
        {
            Lines.ForEach(line => e.Graphics.DrawLine(line.Pen, line.From, line.To));
            e.Graphics.FillEllipse(Brushes.Black, Turtle.Position.X - 4, Turtle.Position.Y - 4, 8, 8);
        };
    }
}

public static class Turtle
{
    internal static PointF Position;
    /// <summary>
    /// Starts false in this stub, so nothing is drawn until PenDown, unlike Small Basic, whose
    /// turtle starts with its pen down.
    /// </summary>
    private static bool penDown;
    private static int lineCount;

    /// <summary>
    /// Stored but ignored here, so moves happen at once, unlike Small Basic, which animates turtle
    /// moves at this speed.
    /// </summary>
    public static Primitive Speed { get; set; }
    public static Primitive Angle { get; set; }
    public static void PenUp() => penDown = false;
    public static void PenDown() => penDown = true;
    public static void Turn(Primitive degrees) => Angle += degrees;

    public static void Move(Primitive distance)
    {
        double radians = Angle * System.Math.PI / 180;
        MoveTo(Position.X + distance * System.Math.Sin(radians), Position.Y - distance * System.Math.Cos(radians));
    }

    public static void MoveTo(Primitive x, Primitive y)
    {
        var to = new PointF((float)x, (float)y);
        if (penDown)
        {
            GraphicsWindow.AddLine("_turtleLine" + ++lineCount, Position, to);
        }
        Position = to;
    }
}

public static class Shapes
{
    public static void Remove(Primitive name)
    {
        GraphicsWindow.Lines.RemoveAll(line => line.Name == name.ToString());
        GraphicsWindow.Window.Invalidate();
    }
}

public static class TextWindow
{
    // No text window is ever shown.
    public static void PauseIfVisible()
    {
    }
}
