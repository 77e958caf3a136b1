// The start of Wundt's Lab: builds the scene at Login and runs a person's commands from standard input.
using System;
using System.Text;

namespace WundtsLab.Host
{
    public static class Program
    {
        public static void Main()
        {
            Console.OutputEncoding = Encoding.UTF8;
            Scene.Build();
            new Shell(Console.Out).Run(Console.In);
        }
    }
}
