// The start: builds the scene, then plays the input script read on standard input.
using System;

public static class Program
{
    public static void Main()
    {
        Scene.Load();
        Script.Run(Console.In);
    }
}
