// Stand-in for the library's program start and end.
using System.Windows.Forms;

namespace Microsoft.SmallBasic.Library.Internal;

public static class SmallBasicApplication
{
    public static void BeginProgram() => GraphicsWindow.Open();

    public static void EndProgram() => Application.Run(GraphicsWindow.Window);
}
