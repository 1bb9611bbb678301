/*
 * Console entry point whose only action is printing a greeting.
 */
namespace IService;

internal class Program
{
    static void Main(string[] args)
    {
        Console.WriteLine("Hello World!");
    }
}
