/*
 * Console entry point that prints one fixed line and then exits.
 */
using System;

namespace Models
{
    class Program
    {
        static void Main(string[] args)
        {
            Console.WriteLine("Hello World!");
        }
    }
}
