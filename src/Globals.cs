/*
 * Holds one static Form1 reference for the program; it starts out null.
 */
using System.IO.Ports;
using System.Windows.Forms;

namespace winbootldr
{
    public class Globals
    {
        public static Form1 form1 = null;
    }
}
