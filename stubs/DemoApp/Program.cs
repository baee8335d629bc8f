// Stand-in for the demo application that the launcher unpacks and starts; the real one can't be had here.
// It only tells that it ran, and in which folder.
using System;
using System.IO;

namespace DemoApp
{
    class Program
    {
        static void Main()
        {
            Console.WriteLine("Demo application stand-in started in " + Directory.GetCurrentDirectory());
        }
    }
}
