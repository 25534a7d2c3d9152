/*
 * Entry point: builds the game from the command-line arguments, runs it, and shows any exception
 * escaping Run in a message box with its stack trace.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace Papyrus
{
    static class Program
    {
        /// <summary>
        /// Lancement du jeu
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // The using block disposes the game even after a caught exception; exceptions thrown
            // by the constructor are not caught here.
            using (var papyrus = new Papyrus(args))
            {
                try
                {
                    papyrus.Run();
                }
                catch (Exception ex)
                {
                    StringBuilder message = new StringBuilder();
                    message.AppendLine(ex.Message);
                    message.AppendLine("\nStackTrace :\n");
                    message.AppendLine(ex.StackTrace);

                    MessageBox.Show(message.ToString(), "Une exception s'est produite !");
                }
            }
        }
    }
}
