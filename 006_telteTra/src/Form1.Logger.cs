/*
 * Adds to Form1 a log4net logger that the form's code can write messages through.
 */
using log4net;
using MyOA.URIResource;
using System.Collections.Concurrent;
using System.Timers;
using System.Windows.Forms;
using SyviviaApplet.Common;

namespace telteTra
{
    public partial class Form1 : Form, IMessageFilter, IAppletForm
    {
        /// <summary>
        /// Static, so one logger named after the Form1 type is shared by every instance of the
        /// form.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(typeof(Form1));
    }
}
