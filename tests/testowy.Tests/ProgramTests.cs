/*
 * Runs the built game as a child process and checks its console dialogue end to end. Start
 * launches it with redirected input and output, and a background thread copies every output
 * character into a shared buffer and pulses any waiter. WaitFor blocks on that buffer until an
 * expected text appears past the last match, so each step must be awaited in the order the program
 * writes it. StartGuesser, WinRound and EndsWithN chain the number-guessing dialogue, and the
 * tests build on them.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Threading;
using Xunit;

namespace testowy.Tests
{
    public class ProgramTests : IDisposable
    {
        /// <summary>
        /// Set by Start; every helper reads or writes this one process, so each test must call
        /// Start first.
        /// </summary>
        Process process;
        /// <summary>
        /// Guarded by its own lock: the reader thread appends under it and WaitFor searches under
        /// it.
        /// </summary>
        readonly StringBuilder output = new StringBuilder();
        /// <summary>
        /// Index just past the last matched text, so an earlier copy of the same prompt never
        /// counts twice; after a 10-character match at 5, seen becomes 15.
        /// </summary>
        int seen;

        // Start the built program as its own process and read all it writes
        void Start(string fileName, string arguments)
        {
            var info = new ProcessStartInfo(fileName, arguments)
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                WorkingDirectory = AppContext.BaseDirectory
            };
            info.Environment["TERM"] = "xterm";
            process = Process.Start(info);
            // Each line is sent at once instead of sitting in a buffer while the program waits for
            // input.
            process.StandardInput.AutoFlush = true;
            new Thread(() =>
            {
                int c;
                // Reads one character at a time so prompts without a trailing newline still show
                // up; -1 means the stream closed and the thread ends.
                while ((c = process.StandardOutput.Read()) != -1)
                {
                    lock (output)
                    {
                        output.Append((char)c);
                        // Wakes any WaitFor blocked on the buffer so it searches again.
                        Monitor.PulseAll(output);
                    }
                }
            }) { IsBackground = true }.Start();
        }

        // Wait until one of the texts is written after what was read already
        string WaitFor(params string[] texts)
        {
            lock (output)
            {
                while (true)
                {
                    foreach (string text in texts)
                    {
                        // Texts are tried in the order given, and the first one found past seen
                        // wins even if another text appears earlier in the output.
                        int at = output.ToString().IndexOf(text, seen, StringComparison.Ordinal);
                        if (at >= 0)
                        {
                            seen = at + text.Length;
                            return text;
                        }
                    }
                    // Wait gives up the lock until the reader pulses; if 30 seconds pass without a
                    // pulse, the test fails and shows everything read so far.
                    if (!Monitor.Wait(output, TimeSpan.FromSeconds(30)))
                        throw new TimeoutException("No \"" + string.Join("\" or \"", texts) + "\" in:\n" + output);
                }
            }
        }

        // Answer N at the start question and give a name
        void StartGuesser()
        {
            Start("dotnet", "testowy.dll");
            WaitFor("chcesz zagrac w gre? [Y or N]");
            process.StandardInput.WriteLine("N");
            WaitFor("Number Guesser: Version 1.0.0 by Alex Sample");
            WaitFor("What is your name?");
            process.StandardInput.WriteLine("Ala");
            WaitFor("Hello Ala, let's play a game..");
            WaitFor("Guess a number between 1 and 10");
        }

        // Send guesses one at a time until the round is won
        void WinRound()
        {
            int guess = 0;
            do
            {
                // Guesses 1, 2, 3 and so on, so with a secret between 1 and 10 the win must come
                // within ten tries.
                process.StandardInput.WriteLine(++guess);
            } while (WaitFor("Wrong number, please try again", "You're CORRECT!!!") != "You're CORRECT!!!");
            Assert.InRange(guess, 1, 10);
            WaitFor("Play again? [Y or N]");
        }

        // N at "Play again?" ends the program well
        void EndsWithN()
        {
            process.StandardInput.WriteLine("N");
            // The program must exit within 30 seconds and with code 0.
            Assert.True(process.WaitForExit(30000));
            Assert.Equal(0, process.ExitCode);
        }

        // Kill what is left of a test's program
        public void Dispose()
        {
            // Kill(true) also ends child processes, such as the game started under script.
            if (!process.HasExited)
                process.Kill(true);
        }

        [Fact]
        public void NumberGuesser()
        {
            StartGuesser();
            // An empty line and letters must both give the not-a-number message, and 0 a wrong
            // guess, before the round is played.
            process.StandardInput.WriteLine();
            WaitFor("Please use an atual number");
            process.StandardInput.WriteLine("abc");
            WaitFor("Please use an atual number");
            process.StandardInput.WriteLine("0");
            WaitFor("Wrong number, please try again");
            WinRound();
            EndsWithN();
        }

        [Fact]
        public void PlayAgain()
        {
            StartGuesser();
            WinRound();
            // Y starts a new round in the same process.
            process.StandardInput.WriteLine("Y");
            WaitFor("Guess a number between 1 and 10");
            WinRound();
            EndsWithN();
        }

        [Fact]
        public void ArrowGame()
        {
            // Console.ReadKey needs a terminal: script gives the program one
            Start("script", "-qfec \"dotnet testowy.dll\" /dev/null");
            WaitFor("chcesz zagrac w gre? [Y or N]");
            process.StandardInput.WriteLine("Y");
            // Right arrow key code; X should be redrawn one column right, at row 11 column 22.
            process.StandardInput.Write("\u001b[C");
            WaitFor("\u001b[11;22HX");
            process.StandardInput.Write("\u001b[D");
            WaitFor("\u001b[11;21HX");
            // Up and Left stop at the screen's edge
            for (int i = 0; i < 21; i++)
                process.StandardInput.Write("\u001b[A");
            process.StandardInput.Write("\u001b[D");
            WaitFor("\u001b[11;1HX");
            // Esc ends the game and Enter goes on to the number guesser
            process.StandardInput.Write("\u001b");
            // The clear-screen sequence marks the end of the arrow game.
            WaitFor("\u001b[H\u001b[2J");
            process.StandardInput.WriteLine();
            // The test stops at the guesser's banner, and Dispose ends the process.
            WaitFor("Number Guesser: Version 1.0.0 by Alex Sample");
        }
    }
}
