/*
 * Starts the application's entry point on its own STA thread and polls up to 200 times, 50 ms
 * apart, until the main window's handle exists. It then reads Visible and Text through Invoke on
 * the UI thread, closes the window, and expects the entry point to return within ten seconds.
 */
using System;
using System.Threading;
using Tube_Reaper_Jeet;
using Xunit;

namespace Tests
{
    public class ProgramTests
    {
        [Fact]
        public void StartOpensTheMainWindowUntilItIsClosed()
        {
            Thread run = new Thread(() => typeof(Globals).Assembly.EntryPoint.Invoke(null, null));
            run.SetApartmentState(ApartmentState.STA);
            run.Start();

            for (int i = 0; i < 200 && (Globals.Main == null || !Globals.Main.IsHandleCreated); i++)
                Thread.Sleep(50);
            Main window = Globals.Main;
            Assert.True((bool)window.Invoke(new Func<bool>(() => window.Visible)));
            Assert.Equal(Globals.APP_NAME, (string)window.Invoke(new Func<string>(() => window.Text)));

            window.Invoke(new Action(window.Close));
            Assert.True(run.Join(10000));
        }
    }
}
