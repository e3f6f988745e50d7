// Stand-in for the Silverlight runtime, System.Windows.Ink: the game only names the namespace in a using.
namespace System.Windows.Ink
{
    /// <summary>
    /// This is empty in this stub, unlike Silverlight, where DrawingAttributes carries Color,
    /// OutlineColor, Width and Height.
    /// </summary>
    public class DrawingAttributes
    {
    }
}
