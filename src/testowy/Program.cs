/*
 * Runs a console program that first asks a yes/no question and, on Y, lets the user move an X
 * around with the arrow keys until Escape. It then shows a blue banner, greets the user by name
 * and plays a number-guessing game that repeats while the user answers Y. getAppInfo,
 * PrintColorMessage and the win message each set the console colour and reset it afterwards, so
 * later text returns to the default colour.
 */
using System;
using System.Linq;

namespace testowy
{
    class Program
    {
        static void Main(string[] args)
        {
            
           
            // Because this runs first, the arrow-key loop and its closing ReadLine finish before
            // the banner and greeting appear.
            zapytanie();


            getAppInfo();
            GreetUser();
            // Declared outside the do block so the loop condition at the bottom can read it.
            string answer;
            // Each round creates a new Random and picks a target from 1 to 10, because the upper
            // bound of Next is exclusive.
            do
            {
                

                // Create a random object
                Random random = new Random();

                // Generate a number between 1 and 10
                int correctNum = random.Next(1, 11);
                // Starting at 0 means the while loop always runs at least once, since the target
                // is never below 1.
                int guessNum = 0;
                Console.WriteLine("Guess a number between 1 and 10");



                // A failed TryParse sets guessNum to 0, so input like "abc" never ends the loop.
                while (guessNum != correctNum)
                {
                    string guessString = Console.ReadLine();

                    // Check for int
                    if (!int.TryParse(guessString, out guessNum))
                    {
                        // Print the error
                        PrintColorMessage(ConsoleColor.Red, "Please use an atual number");
                        // Skips the comparison and waits for the next line of input.
                        continue;
                    }

                    // Convert to int from string
                    guessNum = Int32.Parse(guessString);

                    if (guessNum != correctNum)
                    {
                        // Print the error
                        PrintColorMessage(ConsoleColor.Red, "Wrong number, please try again");
                    }


                }

                // You're CORRECT !!!
                Console.ForegroundColor = ConsoleColor.Yellow;
                Console.WriteLine("You're CORRECT!!!");

                // Check if the user want to play again
                Console.ResetColor();
                Console.WriteLine("Play again? [Y or N]");
                // ToUpper lets lowercase y and n match.
                answer = Console.ReadLine().ToUpper(); 

                // Y repeats the game and N breaks out. Any other text also ends the game, because
                // the loop condition is true only for Y.
                if (answer == "Y")
                    continue;
                else if (answer == "N")
                    break;

                



            } while (answer == "Y");


        }

        // Get app info
        static void getAppInfo()
        {

            // Set app vars
            string appName = "Number Guesser";
            string appVersion = "1.0.0";
            string appAuthor = "Alex Sample";

            // Change text color
            Console.ForegroundColor = ConsoleColor.Blue;

            //Write out app info
            Console.WriteLine("{0}: Version {1} by {2}", appName, appVersion, appAuthor);

            // Reset text color
            Console.ResetColor();
        }

        // Get user name
        static void GreetUser()
        {
            // Ask user's name
            Console.WriteLine("What is your name?");

            // Get user input
            string inputName = Console.ReadLine();

            Console.WriteLine("Hello {0}, let's play a game..", inputName);

        }

        /// <summary>
        /// Uses the same colour-then-reset pattern as PrintColorMessage, with a fixed red message.
        /// </summary>
        static void ActualNumber()
        {
            // Change text color
            Console.ForegroundColor = ConsoleColor.Red;

            // Let user know they are wrong
            Console.WriteLine("Please enter an acutal number");

            // Reset
            Console.ResetColor();
        }

        // Creating our print method
        static void PrintColorMessage(ConsoleColor color, string message)
        {
            // Change the font color
            Console.ForegroundColor = color;

            // Tell user the message
            Console.WriteLine(message);

            // Reset the Font Color
            Console.ResetColor();
        }

        /// <summary>
        /// One counter, checker, serves both axes. Left and Right use it as the column on row 10,
        /// and Up and Down use it as the row in column 20. For example, from 20, Right draws at
        /// (21,10), then Down draws at (20,22).
        /// </summary>
        static void Gra()
        {

            int gameover = 0;
            int checker = 20;
            do
            {
                // Passing true stops the pressed key from being echoed.
                ConsoleKeyInfo key = Console.ReadKey(true);
                // Clearing before each draw leaves at most one X on screen; keys other than the
                // arrows just leave the screen blank.
                Console.Clear();
                switch (key.Key)
                {
                    case ConsoleKey.RightArrow:
                        checker++;
                        Console.SetCursorPosition(checker, 10);
                        Console.WriteLine("X");
                        break;
                    case ConsoleKey.LeftArrow:
                        // Math.Max keeps the value at 0 or above, so pressing Left at 0 stays at
                        // 0.
                        checker = Math.Max(checker - 1, 0);
                        Console.SetCursorPosition(checker, 10);
                        Console.WriteLine("X");
                        break;
                    case ConsoleKey.UpArrow:
                        checker = Math.Max(checker - 1, 0);
                        Console.SetCursorPosition(20, checker);
                        Console.WriteLine("X");
                        break;
                    case ConsoleKey.DownArrow:
                        checker++;
                        Console.SetCursorPosition(20, checker);
                        Console.WriteLine("X");
                        break;
                    case ConsoleKey.Escape:
                        // Setting gameover to 1 ends the do-while after this pass.
                        gameover = 1;
                        break;
                }
            } while (gameover == 0);

            // Waits for Enter before returning to Main.
            Console.ReadLine();
        }

        static void zapytanie()
        {
            Console.WriteLine("chcesz zagrac w gre? [Y or N]");
            var play = Console.ReadLine().ToUpper();


            // Only Y starts Gra; N or any other input returns without doing anything.
            if (play == "Y")
            {
                Gra();
            }
            else if (play == "N")
            {
            }

        }
    }
}
