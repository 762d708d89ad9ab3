/*
 * Runs a keyboard-driven turtle drawing program on a square grid. The main routine draws a gray
 * grid, places the turtle on a grid node near the screen centre and subscribes the key-up handler.
 * After that, each arrow-key release steps or turns the turtle, and Delete removes numbered line
 * shapes. Both routines share the cell size and the counter i.
 */
using Microsoft.SmallBasic.Library;
using Microsoft.SmallBasic.Library.Internal;

internal sealed class _SmallBasicProgram
{
    private static Primitive cellsize;
    private static Primitive screenwidth;
    private static Primitive screenheight;
    private static Primitive turtlex;
    private static Primitive turtley;
    private static Primitive i;
    
    internal static void _Main()
    {
        SmallBasicApplication.BeginProgram();
        cellsize = (Primitive)30.0;
        screenwidth = GraphicsWindow.Width;
        screenheight = GraphicsWindow.Height;
        GraphicsWindow.Title = (Primitive)"Рисовалка";
        GraphicsWindow.CanResize = (Primitive)"false";
        GraphicsWindow.KeyUp += onkeyup;
        Turtle.Speed = (Primitive)7.0;
        // Lifting the pen keeps the move to the starting node from leaving a line.
        Turtle.PenUp();
        // Snaps the start to a grid node, for example a width of 660 gives 660/30 = 22 cells, half
        // is 11, so x = 330.
        turtlex = Math.Round(Math.Round(screenwidth / cellsize) / (Primitive)2.0) * cellsize;
        turtley = Math.Round(Math.Round(screenheight / cellsize) / (Primitive)2.0) * cellsize;
        Turtle.MoveTo(turtlex, turtley);
        Turtle.Angle = (Primitive)0.0;
        Turtle.PenDown();
        GraphicsWindow.PenColor = (Primitive)"gray";
        GraphicsWindow.PenWidth = (Primitive)0.1;
        i = (Primitive)0.0;
        while (true)
        {
            if (!Primitive.ConvertToBoolean(i <= Math.Round(screenwidth / cellsize)))
            {
                break;
            }
            
            GraphicsWindow.DrawLine(i * cellsize, (Primitive)0.0, i * cellsize, screenheight);
            GraphicsWindow.DrawLine((Primitive)0.0, i * cellsize, screenwidth, i * cellsize);
            i += (Primitive)1.0;
        }
        // The pen is reset after the grid, so later drawing uses green at width 1.
        GraphicsWindow.PenColor = (Primitive)"green";
        GraphicsWindow.PenWidth = (Primitive)1.0;
        TextWindow.PauseIfVisible();
        SmallBasicApplication.EndProgram();
    }
    
    internal static void onkeyup()
    {
        if (Primitive.ConvertToBoolean(GraphicsWindow.LastKey == "Up"))
        {
            // A remainder of 45 means a diagonal heading, so the step is cellsize·√2 (about 42.4
            // for 30) to reach the next node.
            if (Primitive.ConvertToBoolean(Math.Abs(Math.Remainder(Turtle.Angle, (Primitive)90.0)) == (Primitive)45.0))
            {
                Turtle.Move(Math.SquareRoot(Math.Power(cellsize, (Primitive)2.0) * (Primitive)2.0));
            }
            else
            {
                Turtle.Move(cellsize);
            }
        }
        if (Primitive.ConvertToBoolean(GraphicsWindow.LastKey == "Left"))
        {
            Turtle.Turn(-45.0);
        }
        if (Primitive.ConvertToBoolean(GraphicsWindow.LastKey == "Right"))
        {
            Turtle.Turn(45.0);
        }
        if (Primitive.ConvertToBoolean(GraphicsWindow.LastKey == "Delete"))
        {
            // Reuses the shared counter i and tries to remove shapes "_turtleLine1" through
            // "_turtleLine10000".
            i = (Primitive)1.0;
            while (true)
            {
                if (!Primitive.ConvertToBoolean(i <= 10000.0))
                {
                    break;
                }
                
                Shapes.Remove((Primitive)"_turtleLine" + i);
                i += (Primitive)1.0;
            }
        }
    }
}
