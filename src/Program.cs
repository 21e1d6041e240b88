using System;
using System.Windows.Forms;

namespace winbootldr
{
    static class Program
    {
        /// <summary>
        /// Start the loader, with an optional firmware file as the first argument.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Globals.form1 = new Form1(args.Length > 0 ? args[0] : "");
            Application.Run(Globals.form1);
        }
    }
}
