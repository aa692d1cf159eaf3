using System;
using System.Windows.Forms;

namespace NorteZa
{
    static class Program
    {
        /// <summary>
        /// Each argument is a layer file to open.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.Run(new FrmMain(args));
        }
    }
}
