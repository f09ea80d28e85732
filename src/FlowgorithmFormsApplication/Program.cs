using Flowgorithm;
using System;
using System.Windows.Forms;

namespace FlowgorithmFormsApplication
{
    internal static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            string parameters = "";

            try
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                //Joins the command line parameters into one string
                for (int i = 0; i < args.Length; i++)
                {
                    // Each argument gets a leading space, so the joined string starts with one;
                    // the Trim below removes it. Arguments that held spaces are no longer
                    // distinguishable once joined.
                    parameters += " " + args[i];
                }

                //If the app has never run before, this will setup the default app data.
                Flowgorithm.Main.Setup();

                //Start the FormApp and get it setup.
                FormsApp.Setup(parameters.Trim());

                Application.Run(FormsApp.EditorWindow);
            }
            catch (Exception ex)
            {
                // Clipboard access needs the single-threaded apartment set by STAThread on Main.
                // This runs before the message box so the details are in place when the user reads
                // it.
                System.Windows.Forms.Clipboard.SetText(FormsApp.VersionFull + "\n\n" + ex.ToString());
                MessageBox.Show("There was a fatal error in Flowgorithm.\n\nDetailed information about the error was was copied to the clipboard. It would be greatly appreciated if you can paste this text into an e-mail and send it to the website.\n\nSorry for the inconvenience.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
