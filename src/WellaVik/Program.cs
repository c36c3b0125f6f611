namespace WellaVik
{
    using System;

    /// <summary>
    /// Entry point has an empty body, so running it does nothing.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
        }
    }
}
