/*
 * Shows progress on one console line: a rise in percent appends "N%" at multiples of ten or a dot
 * otherwise, and a repeated value below 100 draws the next spinner character in place.
 */
using System;

namespace NavObjectSplitter
{
    public class ConsoleSpinner
    {
        private int counter;
        private long lastPercent;
        public ConsoleSpinner()
        {
            this.counter = 0;
            this.lastPercent = -1;
        }
        public void Turn(long percent)
        {
            string[] spinner = new string[] { "/", "-", "\\", "|" };
            if (percent > lastPercent)
            {
                if (percent%10==0)
                {
                    Console.Write("{0}%", percent); //cursor move 1
                }
                else
                {
                    Console.Write(".");             //cursor move 1
                }
            }
            else if (percent<100)
            {
                Console.Write(spinner[counter++ % 4]);  //cursor move 1
                // Steps back over the spinner character so the next write replaces it; at column 0
                // the cursor stays where it is.
                Console.SetCursorPosition(Console.CursorLeft==0?Console.CursorLeft:Console.CursorLeft-1, Console.CursorTop);
            }
            lastPercent = percent;
        }
    }
}
