/*
 * Drives FaceMove as a phone would, sending text datagrams to UDP port 55555 on localhost and
 * calling Update until the rotation matches the start turned by the expected angles; a second test
 * checks TriangleUtil.FlipTriangle.
 */
using System.Diagnostics;
using System.Globalization;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

public class Tests
{
    [Fact]
    public void FaceTurnsObjectAndResumeReturnsItToStart()
    {
        // A phone's "10.5" must not read as 105 where the comma is the decimal separator
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        var face = new GameObject();
        var start = Quaternion.Euler(new Vector3(0, 90, 0));
        face.transform.rotation = start;
        face.AddComponent<FaceMove>();
        face.SendMessage("Start");

        using var phone = new UdpClient();
        void Send(string text) => phone.Send(Encoding.UTF8.GetBytes(text), "127.0.0.1", 55555);
        void UpdateUntil(Quaternion expected)
        {
            var watch = Stopwatch.StartNew();
            while (true)
            {
                face.SendMessage("Update");
                if (face.transform.rotation.Equals(expected)) return;
                Assert.True(watch.ElapsedMilliseconds < 5000, $"rotation {face.transform.rotation}, expected {expected}");
                Thread.Sleep(10);
            }
        }

        Send("10.5 20 30");
        // The second and third numbers swap places: text 10.5 20 30 expects Euler x 10.5, y 30, z
        // 20.
        UpdateUntil(start * Quaternion.Euler(new Vector3(10.5f, 30, 20)));

        // A bad packet is dropped and the loop goes on
        Send("1 x 3");
        Send("40 50 60 70");
        // The fourth number, 70, has no part in the expected turn.
        UpdateUntil(start * Quaternion.Euler(new Vector3(40, 60, 50)));

        face.SendMessage("OnApplicationPause", true);
        face.SendMessage("OnApplicationPause", false);
        face.SendMessage("Update");
        // One Update after resuming must already restore the start rotation, with no waiting.
        Assert.Equal(start, face.transform.rotation);

        Send("10 20 30");
        UpdateUntil(start * Quaternion.Euler(new Vector3(10, 30, 20)));

        // Destroy frees the port
        face.SendMessage("OnDestroy");
        // Binding throws if the port is still held, so this line is the check.
        using var again = new UdpClient(55555);
    }

    [Fact]
    public void FlipReversesEachTriangleAndDropsTrailingIndex()
    {
        // Triples 0 1 2 and 3 4 5 reverse to 2 1 0 and 5 4 3; the lone 6 forms no triangle.
        Assert.Equal(new[] { 2, 1, 0, 5, 4, 3 }, TriangleUtil.FlipTriangle(new ushort[] { 0, 1, 2, 3, 4, 5, 6 }));
    }
}
