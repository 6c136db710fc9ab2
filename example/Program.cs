// Example: does the Unity player's part for FaceMove. It makes the object, adds the script, calls Start,
// then Update about 60 times a second; each line on standard input pauses or resumes, the end of it quits.
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;

var face = new GameObject();
face.AddComponent<FaceMove>();
face.SendMessage("Start");

// Read on its own thread; the frame loop takes true for a line, false at the end
var input = new BlockingCollection<bool>();
new Thread(() =>
{
    while (System.Console.ReadLine() != null) input.Add(true);
    input.Add(false);
}) { IsBackground = true }.Start();

var paused = false;
var shown = face.transform.rotation;
while (true)
{
    while (input.TryTake(out var line))
    {
        if (!line)
        {
            face.SendMessage("OnDestroy");
            return;
        }
        paused = !paused;
        face.SendMessage("OnApplicationPause", paused);
    }
    if (!paused)
    {
        face.SendMessage("Update");
        if (!face.transform.rotation.Equals(shown))
        {
            shown = face.transform.rotation;
            System.Console.WriteLine(shown);
        }
    }
    Thread.Sleep(16);
}
