// The start: the engine's part only. It loads the scene, then reads taps from standard input, one a
// line, and prints the screen after each. `quit` or the end of input ends it.
using System;

Scene scene = new Scene();
Console.WriteLine(scene.Screen());
string tap;
while ((tap = Console.ReadLine()?.Trim()) != null && tap != "quit")
{
    if (tap.Length == 0)
    {
        continue;
    }
    Console.WriteLine("> " + tap);
    string missed = scene.Tap(tap);
    if (missed != null)
    {
        Console.WriteLine(missed);
    }
    Console.WriteLine(scene.Screen());
}
