/*
 * Console entry point that only prints a greeting and returns.
 */
namespace Service
{
    class Program
    {
        static void Main(string[] args)
        {
            Console.WriteLine("Hello World!");
        }
    }
}
