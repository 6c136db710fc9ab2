/*
 * Receives face angles over UDP on a fixed port and turns the attached object to match them. A
 * background task blocks on Receive, parses each packet into a Vector3 and stores it under
 * faceLock. Update reads that value every frame and applies it on top of the rotation captured in
 * Start. The receiver starts in Start and on resume, and stops on pause and destroy. Because
 * faceBase and faceRot are static, every instance shares them.
 */
using UnityEngine;
using System;
using System.Threading.Tasks;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Globalization;
using UnityEngine.UI;
using UnityEngine.Networking;

public class FaceMove : MonoBehaviour
{
    [SerializeField]
    const int LOCAL_PORT = 55555;

    UdpClient udp;
    //非同期受信タスク
    Task receiveTask;
    //受信ループ終了フラグ
    volatile bool isReceiving;

    static Quaternion faceBase;
    static Vector3 faceRot;
    static readonly object faceLock = new object();

    void openServer()
    {
        // isReceiving makes repeated open calls no-ops, so a resume after Start does not bind the
        // port twice.
        if (isReceiving) // 多重起動の防止
        {
            return;
        }

        faceRot = Vector3.zero; // スマホ側に新しい受け口ができたので、初期化する
        isReceiving = true;

        // closeServer closes the socket, so each open binds the port again.
        if (udp == null)
        {
            udp = new UdpClient(LOCAL_PORT);
        }
        receiveTask = dataReceiveTask();
    }

    void closeServer()
    {
        if (!isReceiving) // 多重停止の防止
        {
            return;
        }

        isReceiving = false;
        // Closing the socket ends the blocked Receive, so the loop stops
        udp?.Close();
        udp = null;
        if (receiveTask != null && receiveTask.Status == TaskStatus.Running)
        {
            //受信タスク終了待ち
            receiveTask.Wait();
        }
    }

    private async Task dataReceiveTask()
    {
        await Task.Run(() =>
        {
            //ループしつつ顔の向きを受信する
            while (isReceiving)
            {
                try
                {
                    IPEndPoint ipEnd = null;
                    // 受信待機(相手からの受信があるまで待機)
                    byte[] data = udp.Receive(ref ipEnd);

                    // A packet with fewer than three fields, or a field that is not a number,
                    // throws here or in Parse, and the catch below drops that packet.
                    string[] res = Encoding.UTF8.GetString(data).Split(new char[] {' '});

                    float[] f = new float[3];
                    for (int i = 0; i < 3; i++)
                    {
                        f[i] = float.Parse(res[i], CultureInfo.InvariantCulture);
                    }

                    // For example, the packet "10.5 -3 20" becomes (10.5, 20, -3).
                    var face = new Vector3(f[0], f[2], f[1]); // 軸が違うので入れ替える

        Debug.Log(face);

                    lock (faceLock)
                    {
                        faceRot = face;
                    }
                }
                catch (Exception)
                {
                    // 続行
                    continue;
                }

            }
        });
    }

    void Start()
    {
        faceBase = transform.rotation;
        openServer(); // ハードコードでポート指定してるので、指定する必要はありません
    }

    void Update()
    {
        lock (faceLock)
        {
            // Multiplying faceBase on the left applies the received Euler angles in the object's
            // local frame, relative to its starting pose.
            gameObject.transform.rotation = faceBase * Quaternion.Euler(faceRot);
        }
    }

    // アプリが閉じたり開いたりしたときに呼ばれる
    void OnApplicationPause(bool pause)
    {
        // Resuming calls openServer, which creates a new UdpClient because closeServer cleared
        // udp.
        if (pause) closeServer(); else openServer();
    }

    void OnDestroy()
    {
        closeServer();
    }

}
