// Starts the game as the Unity player would: the Loading scene first, then one typed command a line.
using System;
using UnityEngine;

Shell.start();
string line;
while (!Host.quit && (line = Console.ReadLine()) != null)
{
    Shell.run(line);
}
