using MyOA.URIResource;

namespace SyviviaApplet.Common
{
    /// <summary>
    /// An applet form's run parameters: FormData is the applet config that the launcher wrote to
    /// $HOME/Syvivia/config.txt, handed over by the applet's Program.
    /// </summary>
    public class AppletInfo
    {
        public JsonData FormData { get; set; } = new JsonData(JsonType.Object);
    }

    /// <summary>A form that an applet's Program starts with its AppletInfo.</summary>
    public interface IAppletForm
    {
        AppletInfo AppletInfo { get; set; }
    }
}
