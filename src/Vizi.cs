/*
 * Receives space-separated text commands over UDP on a background thread and applies the most
 * recent one to the scene on every frame. The receive thread only decodes each datagram as UTF-8
 * and overwrites the shared UDPPacket string; it does not parse it. Update, on the main thread,
 * splits that string, parses 93 numeric fields and acts on field 0. A value of 1 changes a window
 * or quality setting chosen by field 1. A value of 0 sets textures, offsets, positions, rotations
 * and scales on a background, an occluder and nine patch objects. Start must run first so the
 * receiver exists, and OnApplicationQuit stops the loop, closes the socket and waits briefly for
 * the thread.
 */
using UnityEngine;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using System;
using System.Text;
using System.Linq;

/// <summary>
/// Unity creates this component on a scene object and calls Start, then Update once per frame, then
/// OnApplicationQuit. The public textures and GameObjects are filled in through the Inspector.
/// Every object touched in Update must have a Renderer, because each one is reached through
/// GetComponent&lt;Renderer&gt;().
/// </summary>
public class Vizi : MonoBehaviour
{
    /// <summary>
    /// Runs ReceiveData. It is created and started in Initialise, and OnApplicationQuit waits on it
    /// with a timeout.
    /// </summary>
    Thread ReceiveUDP;
    /// <summary>
    /// Read once, when ReceiveData builds its bind endpoint, so a change made after the thread has
    /// started does not move the socket. Being public, it can be set in the Inspector before play
    /// begins.
    /// </summary>
    public int UDPPort = 61557;
    /// <summary>
    /// Holds the text of the latest datagram only; each packet replaces the previous one, and
    /// nothing else ever clears it. It starts empty: "".Split(' ') gives one element, so Update
    /// returns at the length check until the first packet arrives. Update reads the same string
    /// again every frame until a new datagram replaces it.
    /// </summary>
    public string UDPPacket = "";
    /// <summary>
    /// Loop flag for the receive thread. OnApplicationQuit sets it false and closes the socket, which
    /// ends a Receive that is waiting for a packet.
    /// </summary>
    private bool On;
    /// <summary>
    /// Created and bound inside ReceiveData, on the receive thread. OnApplicationQuit closes it
    /// from the main thread to end a blocking Receive.
    /// </summary>
    UdpClient UDPClient;

    //Stimuli
    public Texture Empty;
    /// <summary>
    /// Texture codes used in Update are 1 Empty, 2 Black, 3 Grey and 4 White. Codes 11 to 17 select
    /// Circles, Triangles and the five Naturalistic textures in declaration order. The background
    /// and all nine patches share these codes.
    /// </summary>
    public Texture Black;
    public Texture Grey;
    public Texture White;
    public Texture Circles;
    public Texture Triangles;
    public Texture NaturalisticOne;
    public Texture NaturalisticTwo;
    public Texture NaturalisticThree;
    public Texture NaturalisticFour;
    public Texture NaturalisticFive;
    /// <summary>
    /// Codes 21, 22 and 23 select Bar100c, Bar67c and Bar33c. Codes 31, 32 and 33 select the three
    /// Sine textures in the same order, for the background and the patches.
    /// </summary>
    public Texture Bar100c;
    public Texture Bar67c;
    public Texture Bar33c;
    public Texture Sine100c;
    public Texture Sine67c;
    public Texture Sine33c;
    /// <summary>
    /// Codes 41, 42 and 43 pick these three, and only the patch switches have those cases. The same
    /// codes sent for the background have no effect.
    /// </summary>
    public Texture CircleBlack;
    public Texture CircleGrey;
    public Texture CircleWhite;
    /// <summary>
    /// Occlusion code 51 selects OcclusionHard and 52 selects OcclusionSoft. They apply only to the
    /// Occlusion object; patches map the same codes to the PatchOcclusion textures.
    /// </summary>
    public Texture OcclusionHard;
    public Texture OcclusionSoft;
    /// <summary>
    /// Used by every patch switch for codes 51 (Hard) and 52 (Soft), so one code number selects
    /// different textures depending on whether it is sent to the occluder or to a patch.
    /// </summary>
    public Texture PatchOcclusionHard;
    public Texture PatchOcclusionSoft;

    //Objects
    public GameObject Background;
    /// <summary>
    /// Takes its texture from field 7, its position from fields 9 and 10, and its size from field
    /// 11. Its texture offset, texture scale and rotation are never set here.
    /// </summary>
    public GameObject Occlusion;
    /// <summary>
    /// Patch n reads the nine fields starting at index 12 + 9 × (n − 1), in the order code, z,
    /// size, x, y, angle, jitter x, jitter y, scale. Patch1 uses 12 to 20 and Patch9 uses 84 to 92.
    /// </summary>
    public GameObject Patch1;
    public GameObject Patch2;
    public GameObject Patch3;
    public GameObject Patch4;
    public GameObject Patch5;
    public GameObject Patch6;
    public GameObject Patch7;
    public GameObject Patch8;
    public GameObject Patch9;
    public GameObject Display;

    static void Main() //This Main function is not used or called.
    {
        Vizi INITIALISER = new Vizi();
        INITIALISER.Initialise();
    }

    /// <summary>
    /// Unity calls this once before the first Update, so the receive thread is already running when
    /// frames begin to read UDPPacket.
    /// </summary>
    public void Start()
    {
        // Setting runInBackground after the thread starts is harmless, because the thread receives
        // on its own. The setting only affects whether Update keeps running while the window is
        // unfocused.
        Initialise();

        Application.runInBackground = true; // ensures UDP packets continue to be received, even if window is not active - IMPORTANT!
    }

    //-----------------------------------------------------------------------------------------------

    private void Initialise()
    {
        // Must be true before the thread starts. Otherwise the while loop in ReceiveData could see
        // false and exit before it has received anything.
        On = true;

        // The thread owns the socket setup as well as the receive loop, so the blocking Bind and
        // Receive calls never stall the main thread.
        ReceiveUDP = new Thread(new ThreadStart(ReceiveData));
        // A background thread does not keep the process alive. If the Receive is still blocked
        // when the application exits, the process can end anyway.
        ReceiveUDP.IsBackground = true;
        ReceiveUDP.Start();
    }

    //-----------------------------------------------------------------------------------------------

    private void ReceiveData()
    {
        // The socket binds to this; Receive then overwrites it with the sender's address, which is
        // not used afterwards.
        IPEndPoint anyIP = new IPEndPoint(IPAddress.Any, UDPPort);
        // The client is built without a port so the reuse option can be set before the socket is
        // bound. The constructor that takes a port binds immediately, and that would be too early.
        UDPClient = new UdpClient(); 
        // Lets the bind succeed when another socket already uses the same local address and port.
        UDPClient.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
        // Binding to IPAddress.Any accepts datagrams sent to UDPPort on every local interface.
        UDPClient.Client.Bind(anyIP);

        // Each pass blocks in Receive until a datagram arrives. The flag is checked again only
        // after Receive returns or throws, which is why OnApplicationQuit also closes the socket.
        while (this.On)
        {
            // Any exception from Receive or decoding is logged, and the loop tries again instead
            // of ending the thread. After Close, Receive throws, and because On is already false
            // the loop then exits.
            try
            {

               //setup the data buffer
               Byte[] data = UDPClient.Receive(ref anyIP);

               // One datagram becomes one command string. There is no framing or buffering across
               // packets, so a command must fit in a single datagram.
               string text = Encoding.UTF8.GetString(data); //convert the 8-bit stream of the received data into string

               // One reference assignment replaces the whole string. Update splits whichever
               // complete string is current when it runs, and packets that arrive between two
               // frames are overwritten before they are ever read.
               UDPPacket = text;
            }
            catch (Exception err)
            {
                // MonoBehaviour.print writes to the Unity log. This includes the exception raised
                // when the socket is closed on quit.
                print(err.ToString());
            }
        }
    }

    //-----------------------------------------------------------------------------------------------

    private void OnApplicationQuit()
    {
        // The flag is cleared before the socket is closed. When Close makes Receive throw, the
        // loop then sees false and ends instead of receiving again.
        this.On = false;
        // Closing the socket is what releases a Receive that is waiting for a packet. Clearing the
        // flag alone would not wake it.
        UDPClient.Close();
        ReceiveUDP.Join(500); // This is a BLOCKING(!) until thread done, but prevents "crashes" on quit
    }

    //-----------------------------------------------------------------------------------------------

    void Update() //MonoBehaviour class call to run update() as a game world/ frame progresses to continuously update. The values of the latest UDP packet constitute the required variables in the function.
    {
        // Only single spaces are separators. Repeated spaces give empty fields that shift every
        // later index: "0  1" splits into "0", "", "1". A trailing space adds one empty final
        // element.
        string[] UDP_Values = UDPPacket.Split(' '); //- splits the contents of the packet according to white spaces
        // Indices 0 to 92 are read below, so 93 fields are required and any extra fields are
        // ignored. A short or empty packet changes nothing, and the scene keeps whatever the last
        // complete packet set.
        if (UDP_Values.Length < 93)
            return;

        float _exp;
        // NumberStyles.Any with InvariantCulture accepts "." as the decimal point whatever the
        // machine locale is, and it also allows signs, exponents and thousands separators. If
        // TryParse fails, the out value is 0. An unreadable field 0 therefore selects scene mode,
        // and any other unreadable field acts as 0.
        float.TryParse(UDP_Values[0], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _exp);
        float _t;
        // Selects the control action when field 0 is 1. It is ignored in scene mode.
        float.TryParse(UDP_Values[1], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _t);
        float _background;
        // Background texture code. It uses the same table as the patches, minus codes 41 to 43 and
        // 51 to 52.
        float.TryParse(UDP_Values[2], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _background);
        float _backgroundangle;
        // Added, in degrees, to the 90° base X rotation of the background.
        float.TryParse(UDP_Values[3], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _backgroundangle);
        float _backgroundjitterx;
        // Fields 4 and 5 feed the background's texture offset. They move the image on the surface,
        // not the object.
        float.TryParse(UDP_Values[4], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _backgroundjitterx);
        float _backgroundjittery;
        float.TryParse(UDP_Values[5], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _backgroundjittery);
        float _backgroundscale;
        // Multiplied by 2.5 to give the background's texture tiling.
        float.TryParse(UDP_Values[6], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _backgroundscale);
        float _occlusion;
        // The occluder's texture code: 1, 51 or 52.
        float.TryParse(UDP_Values[7], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _occlusion);
        float _spare;
        float.TryParse(UDP_Values[8], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _spare);
        float _occlusionx;
        // Fields 9 and 10 become the occluder's world Y and Z, each multiplied by 0.25.
        float.TryParse(UDP_Values[9], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _occlusionx);
        float _occlusiony;
        float.TryParse(UDP_Values[10], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _occlusiony);
        float _occlusionsize;
        // Field 11 sets the occluder's size through 0.7 × size + 1.
        float.TryParse(UDP_Values[11], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _occlusionsize);
        float _patch1;
        // First patch block, fields 12 to 20. Field 12 is also read as the width by control
        // command 5.
        float.TryParse(UDP_Values[12], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch1);
        float _patch1z;
        // The patch's depth value, negated to become the world X position.
        float.TryParse(UDP_Values[13], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch1z);
        float _patch1size;
        // Multiplied by 0.0336 for the patch's X and Z local scale.
        float.TryParse(UDP_Values[14], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch1size);
        float _patch1x;
        // The patch's x and y fields become world Y and Z, each multiplied by 0.2.
        float.TryParse(UDP_Values[15], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch1x);
        float _patch1y;
        float.TryParse(UDP_Values[16], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch1y);
        float _patch1angle;
        // Added, in degrees, to the 90° base X rotation, as for the background.
        float.TryParse(UDP_Values[17], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch1angle);
        float _patch1jitterx;
        float.TryParse(UDP_Values[18], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch1jitterx);
        float _patch1jittery;
        float.TryParse(UDP_Values[19], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch1jittery);
        float _patch1scale;
        float.TryParse(UDP_Values[20], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch1scale);
        float _patch2;
        // Patch2 block starts at field 21, which control command 5 also reads as the screen
        // height.
        float.TryParse(UDP_Values[21], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch2);
        float _patch2z;
        float.TryParse(UDP_Values[22], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch2z);
        float _patch2size;
        float.TryParse(UDP_Values[23], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch2size);
        float _patch2x;
        float.TryParse(UDP_Values[24], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch2x);
        float _patch2y;
        float.TryParse(UDP_Values[25], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch2y);
        float _patch2angle;
        float.TryParse(UDP_Values[26], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch2angle);
        float _patch2jitterx;
        float.TryParse(UDP_Values[27], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch2jitterx);
        float _patch2jittery;
        float.TryParse(UDP_Values[28], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch2jittery);
        float _patch2scale;
        float.TryParse(UDP_Values[29], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch2scale);
        float _patch3;
        // Patch3 block, fields 30 to 38.
        float.TryParse(UDP_Values[30], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch3);
        float _patch3z;
        float.TryParse(UDP_Values[31], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch3z);
        float _patch3size;
        float.TryParse(UDP_Values[32], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch3size);
        float _patch3x;
        float.TryParse(UDP_Values[33], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch3x);
        float _patch3y;
        float.TryParse(UDP_Values[34], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch3y);
        float _patch3angle;
        float.TryParse(UDP_Values[35], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch3angle);
        float _patch3jitterx;
        float.TryParse(UDP_Values[36], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch3jitterx);
        float _patch3jittery;
        float.TryParse(UDP_Values[37], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch3jittery);
        float _patch3scale;
        float.TryParse(UDP_Values[38], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch3scale);
        float _patch4;
        // Patch4 block, fields 39 to 47.
        float.TryParse(UDP_Values[39], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch4);
        float _patch4z;
        float.TryParse(UDP_Values[40], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch4z);
        float _patch4size;
        float.TryParse(UDP_Values[41], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch4size);
        float _patch4x;
        float.TryParse(UDP_Values[42], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch4x);
        float _patch4y;
        float.TryParse(UDP_Values[43], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch4y);
        float _patch4angle;
        float.TryParse(UDP_Values[44], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch4angle);
        float _patch4jitterx;
        float.TryParse(UDP_Values[45], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch4jitterx);
        float _patch4jittery;
        float.TryParse(UDP_Values[46], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch4jittery);
        float _patch4scale;
        float.TryParse(UDP_Values[47], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch4scale);
        float _patch5;
        // Patch5 block, fields 48 to 56.
        float.TryParse(UDP_Values[48], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch5);
        float _patch5z;
        float.TryParse(UDP_Values[49], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch5z);
        float _patch5size;
        float.TryParse(UDP_Values[50], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch5size);
        float _patch5x;
        float.TryParse(UDP_Values[51], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch5x);
        float _patch5y;
        float.TryParse(UDP_Values[52], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch5y);
        float _patch5angle;
        float.TryParse(UDP_Values[53], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch5angle);
        float _patch5jitterx;
        float.TryParse(UDP_Values[54], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch5jitterx);
        float _patch5jittery;
        float.TryParse(UDP_Values[55], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch5jittery);
        float _patch5scale;
        float.TryParse(UDP_Values[56], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch5scale);
        float _patch6;
        // Patch6 block, fields 57 to 65.
        float.TryParse(UDP_Values[57], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch6);
        float _patch6z;
        float.TryParse(UDP_Values[58], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch6z);
        float _patch6size;
        float.TryParse(UDP_Values[59], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch6size);
        float _patch6x;
        float.TryParse(UDP_Values[60], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch6x);
        float _patch6y;
        float.TryParse(UDP_Values[61], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch6y);
        float _patch6angle;
        float.TryParse(UDP_Values[62], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch6angle);
        float _patch6jitterx;
        float.TryParse(UDP_Values[63], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch6jitterx);
        float _patch6jittery;
        float.TryParse(UDP_Values[64], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch6jittery);
        float _patch6scale;
        float.TryParse(UDP_Values[65], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch6scale);
        float _patch7;
        // Patch7 block, fields 66 to 74.
        float.TryParse(UDP_Values[66], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch7);
        float _patch7z;
        float.TryParse(UDP_Values[67], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch7z);
        float _patch7size;
        float.TryParse(UDP_Values[68], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch7size);
        float _patch7x;
        float.TryParse(UDP_Values[69], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch7x);
        float _patch7y;
        float.TryParse(UDP_Values[70], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch7y);
        float _patch7angle;
        float.TryParse(UDP_Values[71], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch7angle);
        float _patch7jitterx;
        float.TryParse(UDP_Values[72], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch7jitterx);
        float _patch7jittery;
        float.TryParse(UDP_Values[73], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch7jittery);
        float _patch7scale;
        float.TryParse(UDP_Values[74], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch7scale);
        float _patch8;
        // Patch8 block, fields 75 to 83.
        float.TryParse(UDP_Values[75], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch8);
        float _patch8z;
        float.TryParse(UDP_Values[76], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch8z);
        float _patch8size;
        float.TryParse(UDP_Values[77], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch8size);
        float _patch8x;
        float.TryParse(UDP_Values[78], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch8x);
        float _patch8y;
        float.TryParse(UDP_Values[79], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch8y);
        float _patch8angle;
        float.TryParse(UDP_Values[80], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch8angle);
        float _patch8jitterx;
        float.TryParse(UDP_Values[81], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch8jitterx);
        float _patch8jittery;
        float.TryParse(UDP_Values[82], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch8jittery);
        float _patch8scale;
        float.TryParse(UDP_Values[83], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch8scale);
        float _patch9;
        // Patch9 block, fields 84 to 92.
        float.TryParse(UDP_Values[84], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch9);
        float _patch9z;
        float.TryParse(UDP_Values[85], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch9z);
        float _patch9size;
        float.TryParse(UDP_Values[86], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch9size);
        float _patch9x;
        float.TryParse(UDP_Values[87], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch9x);
        float _patch9y;
        float.TryParse(UDP_Values[88], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch9y);
        float _patch9angle;
        float.TryParse(UDP_Values[89], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch9angle);
        float _patch9jitterx;
        float.TryParse(UDP_Values[90], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch9jitterx);
        float _patch9jittery;
        float.TryParse(UDP_Values[91], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch9jittery);
        float _patch9scale;
        // Index 92 is the highest index read, which is why the length check requires at least 93
        // fields.
        float.TryParse(UDP_Values[92], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _patch9scale);

        // Control mode. The test is exact float equality, so "1" and "1.0" match but "1.5" does
        // not. Values other than 0 and 1 do nothing at all. A control packet is applied again on
        // every frame until a new packet replaces it.
        if (_exp == 1)
        {
            // Switching on a float matches each case by equality, with the integer constant
            // converted to float. A non-integer _t, or one outside 1 to 7, matches nothing.
            switch (_t)
            {
                case 1:
                    // Leaves fullscreen and shows the player in a window.
                    Screen.fullScreenMode = FullScreenMode.Windowed;
                    break;
                case 2:
                    // Switches to fullscreen using the default fullscreen mode of the platform.
                    Screen.fullScreen = true;
                    break;
                case 3:
                    // Frames no longer wait for the display's vertical blank, so the frame rate is
                    // not tied to the refresh rate.
                    QualitySettings.vSyncCount = 0;
                    break;
                case 4:
                    // Each frame waits for one vertical blank, which ties the frame rate to the
                    // refresh rate.
                    QualitySettings.vSyncCount = 1;
                    break;
                case 5:
                    // Reuses fields 12 and 21 as width and height. The int cast truncates toward
                    // zero, so 1920.7 becomes 1920, and the current fullscreen state is kept.
                    Screen.SetResolution((int)_patch1, (int)_patch2, Screen.fullScreen);
                    break;
                case 6:
                    // Fixed resolution. Like case 7, it passes the current Screen.fullScreen value
                    // so the window mode is not changed.
                    Screen.SetResolution(2048, 1152, Screen.fullScreen);
                    break;
                case 7:
                    Screen.SetResolution(1680, 1200, Screen.fullScreen);
                    break;
            }

        }

        // Scene mode. Every object below is updated from the current packet on every frame, so a
        // value stays in force until a later packet changes it.
        if (_exp == 0)
        {
            // Codes with no case, such as 0 from an empty or unreadable field, 5, or 41, leave the
            // current background texture unchanged.
            switch (_background)
            {
                case 1:
                    // Reading Renderer.material gives this renderer its own material instance.
                    // Texture, offset and scale changes therefore reach only this object, not
                    // others that shared the original material.
                    Background.GetComponent<Renderer>().material.mainTexture = Empty;
                    break;
                case 2:
                    Background.GetComponent<Renderer>().material.mainTexture = Black;
                    break;
                case 3:
                    Background.GetComponent<Renderer>().material.mainTexture = Grey;
                    break;
                case 4:
                    Background.GetComponent<Renderer>().material.mainTexture = White;
                    break;
                // The code numbers are grouped in decades: single digits for plain fills, the 10s
                // for patterns and natural images, the 20s for bars and the 30s for sines.
                case 11:
                    Background.GetComponent<Renderer>().material.mainTexture = Circles;
                    break;
                case 12:
                    Background.GetComponent<Renderer>().material.mainTexture = Triangles;
                    break;
                case 13:
                    Background.GetComponent<Renderer>().material.mainTexture = NaturalisticOne;
                    break;
                case 14:
                    Background.GetComponent<Renderer>().material.mainTexture = NaturalisticTwo;
                    break;
                case 15:
                    Background.GetComponent<Renderer>().material.mainTexture = NaturalisticThree;
                    break;
                case 16:
                    Background.GetComponent<Renderer>().material.mainTexture = NaturalisticFour;
                    break;
                case 17:
                    Background.GetComponent<Renderer>().material.mainTexture = NaturalisticFive;
                    break;
                case 21:
                    Background.GetComponent<Renderer>().material.mainTexture = Bar100c;
                    break;
                case 22:
                    Background.GetComponent<Renderer>().material.mainTexture = Bar67c;
                    break;
                case 23:
                    Background.GetComponent<Renderer>().material.mainTexture = Bar33c;
                    break;
                case 31:
                    Background.GetComponent<Renderer>().material.mainTexture = Sine100c;
                    break;
                case 32:
                    Background.GetComponent<Renderer>().material.mainTexture = Sine67c;
                    break;
                case 33:
                    Background.GetComponent<Renderer>().material.mainTexture = Sine33c;
                    break;
            }


            // Only codes 1, 51 and 52 are recognised here. Any other value leaves the occluder's
            // texture as it was.
            switch (_occlusion)
            {
                case 1:
                    Occlusion.GetComponent<Renderer>().material.mainTexture = Empty;
                    break;
                case 51:
                    Occlusion.GetComponent<Renderer>().material.mainTexture = OcclusionHard;
                    break;
                case 52:
                    Occlusion.GetComponent<Renderer>().material.mainTexture = OcclusionSoft;
                    break;
            }


            // The patch table is the background table plus codes 41 to 43 for the circles and 51
            // to 52 for the patch occluders. An unknown code keeps the patch's current texture.
            switch (_patch1)
            {
                case 1:
                    Patch1.GetComponent<Renderer>().material.mainTexture = Empty;
                    break;
                case 2:
                    Patch1.GetComponent<Renderer>().material.mainTexture = Black;
                    break;
                case 3:
                    Patch1.GetComponent<Renderer>().material.mainTexture = Grey;
                    break;
                case 4:
                    Patch1.GetComponent<Renderer>().material.mainTexture = White;
                    break;
                case 11:
                    Patch1.GetComponent<Renderer>().material.mainTexture = Circles;
                    break;
                case 12:
                    Patch1.GetComponent<Renderer>().material.mainTexture = Triangles;
                    break;
                case 13:
                    Patch1.GetComponent<Renderer>().material.mainTexture = NaturalisticOne;
                    break;
                case 14:
                    Patch1.GetComponent<Renderer>().material.mainTexture = NaturalisticTwo;
                    break;
                case 15:
                    Patch1.GetComponent<Renderer>().material.mainTexture = NaturalisticThree;
                    break;
                case 16:
                    Patch1.GetComponent<Renderer>().material.mainTexture = NaturalisticFour;
                    break;
                case 17:
                    Patch1.GetComponent<Renderer>().material.mainTexture = NaturalisticFive;
                    break;
                case 21:
                    Patch1.GetComponent<Renderer>().material.mainTexture = Bar100c;
                    break;
                case 22:
                    Patch1.GetComponent<Renderer>().material.mainTexture = Bar67c;
                    break;
                case 23:
                    Patch1.GetComponent<Renderer>().material.mainTexture = Bar33c;
                    break;
                case 31:
                    Patch1.GetComponent<Renderer>().material.mainTexture = Sine100c;
                    break;
                case 32:
                    Patch1.GetComponent<Renderer>().material.mainTexture = Sine67c;
                    break;
                case 33:
                    Patch1.GetComponent<Renderer>().material.mainTexture = Sine33c;
                    break;
                // Codes 41 to 43 exist only in the patch switches.
                case 41:
                    Patch1.GetComponent<Renderer>().material.mainTexture = CircleBlack;
                    break;
                case 42:
                    Patch1.GetComponent<Renderer>().material.mainTexture = CircleGrey;
                    break;
                case 43:
                    Patch1.GetComponent<Renderer>().material.mainTexture = CircleWhite;
                    break;
                // Here 51 and 52 choose PatchOcclusionHard and PatchOcclusionSoft, not the
                // textures the Occlusion object uses for the same codes.
                case 51:
                    Patch1.GetComponent<Renderer>().material.mainTexture = PatchOcclusionHard;
                    break;
                case 52:
                    Patch1.GetComponent<Renderer>().material.mainTexture = PatchOcclusionSoft;
                    break;
            }


            // Same table as Patch1, driven by field 21. A change to the code table has to be
            // repeated in all nine patch switches.
            switch (_patch2)
            {
                case 1:
                    Patch2.GetComponent<Renderer>().material.mainTexture = Empty;
                    break;
                case 2:
                    Patch2.GetComponent<Renderer>().material.mainTexture = Black;
                    break;
                case 3:
                    Patch2.GetComponent<Renderer>().material.mainTexture = Grey;
                    break;
                case 4:
                    Patch2.GetComponent<Renderer>().material.mainTexture = White;
                    break;
                case 11:
                    Patch2.GetComponent<Renderer>().material.mainTexture = Circles;
                    break;
                case 12:
                    Patch2.GetComponent<Renderer>().material.mainTexture = Triangles;
                    break;
                case 13:
                    Patch2.GetComponent<Renderer>().material.mainTexture = NaturalisticOne;
                    break;
                case 14:
                    Patch2.GetComponent<Renderer>().material.mainTexture = NaturalisticTwo;
                    break;
                case 15:
                    Patch2.GetComponent<Renderer>().material.mainTexture = NaturalisticThree;
                    break;
                case 16:
                    Patch2.GetComponent<Renderer>().material.mainTexture = NaturalisticFour;
                    break;
                case 17:
                    Patch2.GetComponent<Renderer>().material.mainTexture = NaturalisticFive;
                    break;
                case 21:
                    Patch2.GetComponent<Renderer>().material.mainTexture = Bar100c;
                    break;
                case 22:
                    Patch2.GetComponent<Renderer>().material.mainTexture = Bar67c;
                    break;
                case 23:
                    Patch2.GetComponent<Renderer>().material.mainTexture = Bar33c;
                    break;
                case 31:
                    Patch2.GetComponent<Renderer>().material.mainTexture = Sine100c;
                    break;
                case 32:
                    Patch2.GetComponent<Renderer>().material.mainTexture = Sine67c;
                    break;
                case 33:
                    Patch2.GetComponent<Renderer>().material.mainTexture = Sine33c;
                    break;
                case 41:
                    Patch2.GetComponent<Renderer>().material.mainTexture = CircleBlack;
                    break;
                case 42:
                    Patch2.GetComponent<Renderer>().material.mainTexture = CircleGrey;
                    break;
                case 43:
                    Patch2.GetComponent<Renderer>().material.mainTexture = CircleWhite;
                    break;
                case 51:
                    Patch2.GetComponent<Renderer>().material.mainTexture = PatchOcclusionHard;
                    break;
                case 52:
                    Patch2.GetComponent<Renderer>().material.mainTexture = PatchOcclusionSoft;
                    break;
            }


            // Same table, driven by field 30.
            switch (_patch3)
            {
                case 1:
                    Patch3.GetComponent<Renderer>().material.mainTexture = Empty;
                    break;
                case 2:
                    Patch3.GetComponent<Renderer>().material.mainTexture = Black;
                    break;
                case 3:
                    Patch3.GetComponent<Renderer>().material.mainTexture = Grey;
                    break;
                case 4:
                    Patch3.GetComponent<Renderer>().material.mainTexture = White;
                    break;
                case 11:
                    Patch3.GetComponent<Renderer>().material.mainTexture = Circles;
                    break;
                case 12:
                    Patch3.GetComponent<Renderer>().material.mainTexture = Triangles;
                    break;
                case 13:
                    Patch3.GetComponent<Renderer>().material.mainTexture = NaturalisticOne;
                    break;
                case 14:
                    Patch3.GetComponent<Renderer>().material.mainTexture = NaturalisticTwo;
                    break;
                case 15:
                    Patch3.GetComponent<Renderer>().material.mainTexture = NaturalisticThree;
                    break;
                case 16:
                    Patch3.GetComponent<Renderer>().material.mainTexture = NaturalisticFour;
                    break;
                case 17:
                    Patch3.GetComponent<Renderer>().material.mainTexture = NaturalisticFive;
                    break;
                case 21:
                    Patch3.GetComponent<Renderer>().material.mainTexture = Bar100c;
                    break;
                case 22:
                    Patch3.GetComponent<Renderer>().material.mainTexture = Bar67c;
                    break;
                case 23:
                    Patch3.GetComponent<Renderer>().material.mainTexture = Bar33c;
                    break;
                case 31:
                    Patch3.GetComponent<Renderer>().material.mainTexture = Sine100c;
                    break;
                case 32:
                    Patch3.GetComponent<Renderer>().material.mainTexture = Sine67c;
                    break;
                case 33:
                    Patch3.GetComponent<Renderer>().material.mainTexture = Sine33c;
                    break;
                case 41:
                    Patch3.GetComponent<Renderer>().material.mainTexture = CircleBlack;
                    break;
                case 42:
                    Patch3.GetComponent<Renderer>().material.mainTexture = CircleGrey;
                    break;
                case 43:
                    Patch3.GetComponent<Renderer>().material.mainTexture = CircleWhite;
                    break;
                case 51:
                    Patch3.GetComponent<Renderer>().material.mainTexture = PatchOcclusionHard;
                    break;
                case 52:
                    Patch3.GetComponent<Renderer>().material.mainTexture = PatchOcclusionSoft;
                    break;
            }


            // Same table, driven by field 39.
            switch (_patch4)
            {
                case 1:
                    Patch4.GetComponent<Renderer>().material.mainTexture = Empty;
                    break;
                case 2:
                    Patch4.GetComponent<Renderer>().material.mainTexture = Black;
                    break;
                case 3:
                    Patch4.GetComponent<Renderer>().material.mainTexture = Grey;
                    break;
                case 4:
                    Patch4.GetComponent<Renderer>().material.mainTexture = White;
                    break;
                case 11:
                    Patch4.GetComponent<Renderer>().material.mainTexture = Circles;
                    break;
                case 12:
                    Patch4.GetComponent<Renderer>().material.mainTexture = Triangles;
                    break;
                case 13:
                    Patch4.GetComponent<Renderer>().material.mainTexture = NaturalisticOne;
                    break;
                case 14:
                    Patch4.GetComponent<Renderer>().material.mainTexture = NaturalisticTwo;
                    break;
                case 15:
                    Patch4.GetComponent<Renderer>().material.mainTexture = NaturalisticThree;
                    break;
                case 16:
                    Patch4.GetComponent<Renderer>().material.mainTexture = NaturalisticFour;
                    break;
                case 17:
                    Patch4.GetComponent<Renderer>().material.mainTexture = NaturalisticFive;
                    break;
                case 21:
                    Patch4.GetComponent<Renderer>().material.mainTexture = Bar100c;
                    break;
                case 22:
                    Patch4.GetComponent<Renderer>().material.mainTexture = Bar67c;
                    break;
                case 23:
                    Patch4.GetComponent<Renderer>().material.mainTexture = Bar33c;
                    break;
                case 31:
                    Patch4.GetComponent<Renderer>().material.mainTexture = Sine100c;
                    break;
                case 32:
                    Patch4.GetComponent<Renderer>().material.mainTexture = Sine67c;
                    break;
                case 33:
                    Patch4.GetComponent<Renderer>().material.mainTexture = Sine33c;
                    break;
                case 41:
                    Patch4.GetComponent<Renderer>().material.mainTexture = CircleBlack;
                    break;
                case 42:
                    Patch4.GetComponent<Renderer>().material.mainTexture = CircleGrey;
                    break;
                case 43:
                    Patch4.GetComponent<Renderer>().material.mainTexture = CircleWhite;
                    break;
                case 51:
                    Patch4.GetComponent<Renderer>().material.mainTexture = PatchOcclusionHard;
                    break;
                case 52:
                    Patch4.GetComponent<Renderer>().material.mainTexture = PatchOcclusionSoft;
                    break;
            }



            // Same table, driven by field 48.
            switch (_patch5)
            {
                case 1:
                    Patch5.GetComponent<Renderer>().material.mainTexture = Empty;
                    break;
                case 2:
                    Patch5.GetComponent<Renderer>().material.mainTexture = Black;
                    break;
                case 3:
                    Patch5.GetComponent<Renderer>().material.mainTexture = Grey;
                    break;
                case 4:
                    Patch5.GetComponent<Renderer>().material.mainTexture = White;
                    break;
                case 11:
                    Patch5.GetComponent<Renderer>().material.mainTexture = Circles;
                    break;
                case 12:
                    Patch5.GetComponent<Renderer>().material.mainTexture = Triangles;
                    break;
                case 13:
                    Patch5.GetComponent<Renderer>().material.mainTexture = NaturalisticOne;
                    break;
                case 14:
                    Patch5.GetComponent<Renderer>().material.mainTexture = NaturalisticTwo;
                    break;
                case 15:
                    Patch5.GetComponent<Renderer>().material.mainTexture = NaturalisticThree;
                    break;
                case 16:
                    Patch5.GetComponent<Renderer>().material.mainTexture = NaturalisticFour;
                    break;
                case 17:
                    Patch5.GetComponent<Renderer>().material.mainTexture = NaturalisticFive;
                    break;
                case 21:
                    Patch5.GetComponent<Renderer>().material.mainTexture = Bar100c;
                    break;
                case 22:
                    Patch5.GetComponent<Renderer>().material.mainTexture = Bar67c;
                    break;
                case 23:
                    Patch5.GetComponent<Renderer>().material.mainTexture = Bar33c;
                    break;
                case 31:
                    Patch5.GetComponent<Renderer>().material.mainTexture = Sine100c;
                    break;
                case 32:
                    Patch5.GetComponent<Renderer>().material.mainTexture = Sine67c;
                    break;
                case 33:
                    Patch5.GetComponent<Renderer>().material.mainTexture = Sine33c;
                    break;
                case 41:
                    Patch5.GetComponent<Renderer>().material.mainTexture = CircleBlack;
                    break;
                case 42:
                    Patch5.GetComponent<Renderer>().material.mainTexture = CircleGrey;
                    break;
                case 43:
                    Patch5.GetComponent<Renderer>().material.mainTexture = CircleWhite;
                    break;
                case 51:
                    Patch5.GetComponent<Renderer>().material.mainTexture = PatchOcclusionHard;
                    break;
                case 52:
                    Patch5.GetComponent<Renderer>().material.mainTexture = PatchOcclusionSoft;
                    break;
            }


            // Same table, driven by field 57.
            switch (_patch6)
            {
                case 1:
                    Patch6.GetComponent<Renderer>().material.mainTexture = Empty;
                    break;
                case 2:
                    Patch6.GetComponent<Renderer>().material.mainTexture = Black;
                    break;
                case 3:
                    Patch6.GetComponent<Renderer>().material.mainTexture = Grey;
                    break;
                case 4:
                    Patch6.GetComponent<Renderer>().material.mainTexture = White;
                    break;
                case 11:
                    Patch6.GetComponent<Renderer>().material.mainTexture = Circles;
                    break;
                case 12:
                    Patch6.GetComponent<Renderer>().material.mainTexture = Triangles;
                    break;
                case 13:
                    Patch6.GetComponent<Renderer>().material.mainTexture = NaturalisticOne;
                    break;
                case 14:
                    Patch6.GetComponent<Renderer>().material.mainTexture = NaturalisticTwo;
                    break;
                case 15:
                    Patch6.GetComponent<Renderer>().material.mainTexture = NaturalisticThree;
                    break;
                case 16:
                    Patch6.GetComponent<Renderer>().material.mainTexture = NaturalisticFour;
                    break;
                case 17:
                    Patch6.GetComponent<Renderer>().material.mainTexture = NaturalisticFive;
                    break;
                case 21:
                    Patch6.GetComponent<Renderer>().material.mainTexture = Bar100c;
                    break;
                case 22:
                    Patch6.GetComponent<Renderer>().material.mainTexture = Bar67c;
                    break;
                case 23:
                    Patch6.GetComponent<Renderer>().material.mainTexture = Bar33c;
                    break;
                case 31:
                    Patch6.GetComponent<Renderer>().material.mainTexture = Sine100c;
                    break;
                case 32:
                    Patch6.GetComponent<Renderer>().material.mainTexture = Sine67c;
                    break;
                case 33:
                    Patch6.GetComponent<Renderer>().material.mainTexture = Sine33c;
                    break;
                case 41:
                    Patch6.GetComponent<Renderer>().material.mainTexture = CircleBlack;
                    break;
                case 42:
                    Patch6.GetComponent<Renderer>().material.mainTexture = CircleGrey;
                    break;
                case 43:
                    Patch6.GetComponent<Renderer>().material.mainTexture = CircleWhite;
                    break;
                case 51:
                    Patch6.GetComponent<Renderer>().material.mainTexture = PatchOcclusionHard;
                    break;
                case 52:
                    Patch6.GetComponent<Renderer>().material.mainTexture = PatchOcclusionSoft;
                    break;
            }



            // Same table, driven by field 66.
            switch (_patch7)
            {
                case 1:
                    Patch7.GetComponent<Renderer>().material.mainTexture = Empty;
                    break;
                case 2:
                    Patch7.GetComponent<Renderer>().material.mainTexture = Black;
                    break;
                case 3:
                    Patch7.GetComponent<Renderer>().material.mainTexture = Grey;
                    break;
                case 4:
                    Patch7.GetComponent<Renderer>().material.mainTexture = White;
                    break;
                case 11:
                    Patch7.GetComponent<Renderer>().material.mainTexture = Circles;
                    break;
                case 12:
                    Patch7.GetComponent<Renderer>().material.mainTexture = Triangles;
                    break;
                case 13:
                    Patch7.GetComponent<Renderer>().material.mainTexture = NaturalisticOne;
                    break;
                case 14:
                    Patch7.GetComponent<Renderer>().material.mainTexture = NaturalisticTwo;
                    break;
                case 15:
                    Patch7.GetComponent<Renderer>().material.mainTexture = NaturalisticThree;
                    break;
                case 16:
                    Patch7.GetComponent<Renderer>().material.mainTexture = NaturalisticFour;
                    break;
                case 17:
                    Patch7.GetComponent<Renderer>().material.mainTexture = NaturalisticFive;
                    break;
                case 21:
                    Patch7.GetComponent<Renderer>().material.mainTexture = Bar100c;
                    break;
                case 22:
                    Patch7.GetComponent<Renderer>().material.mainTexture = Bar67c;
                    break;
                case 23:
                    Patch7.GetComponent<Renderer>().material.mainTexture = Bar33c;
                    break;
                case 31:
                    Patch7.GetComponent<Renderer>().material.mainTexture = Sine100c;
                    break;
                case 32:
                    Patch7.GetComponent<Renderer>().material.mainTexture = Sine67c;
                    break;
                case 33:
                    Patch7.GetComponent<Renderer>().material.mainTexture = Sine33c;
                    break;
                case 41:
                    Patch7.GetComponent<Renderer>().material.mainTexture = CircleBlack;
                    break;
                case 42:
                    Patch7.GetComponent<Renderer>().material.mainTexture = CircleGrey;
                    break;
                case 43:
                    Patch7.GetComponent<Renderer>().material.mainTexture = CircleWhite;
                    break;
                case 51:
                    Patch7.GetComponent<Renderer>().material.mainTexture = PatchOcclusionHard;
                    break;
                case 52:
                    Patch7.GetComponent<Renderer>().material.mainTexture = PatchOcclusionSoft;
                    break;
            }



            // Same table, driven by field 75.
            switch (_patch8)
            {
                case 1:
                    Patch8.GetComponent<Renderer>().material.mainTexture = Empty;
                    break;
                case 2:
                    Patch8.GetComponent<Renderer>().material.mainTexture = Black;
                    break;
                case 3:
                    Patch8.GetComponent<Renderer>().material.mainTexture = Grey;
                    break;
                case 4:
                    Patch8.GetComponent<Renderer>().material.mainTexture = White;
                    break;
                case 11:
                    Patch8.GetComponent<Renderer>().material.mainTexture = Circles;
                    break;
                case 12:
                    Patch8.GetComponent<Renderer>().material.mainTexture = Triangles;
                    break;
                case 13:
                    Patch8.GetComponent<Renderer>().material.mainTexture = NaturalisticOne;
                    break;
                case 14:
                    Patch8.GetComponent<Renderer>().material.mainTexture = NaturalisticTwo;
                    break;
                case 15:
                    Patch8.GetComponent<Renderer>().material.mainTexture = NaturalisticThree;
                    break;
                case 16:
                    Patch8.GetComponent<Renderer>().material.mainTexture = NaturalisticFour;
                    break;
                case 17:
                    Patch8.GetComponent<Renderer>().material.mainTexture = NaturalisticFive;
                    break;
                case 21:
                    Patch8.GetComponent<Renderer>().material.mainTexture = Bar100c;
                    break;
                case 22:
                    Patch8.GetComponent<Renderer>().material.mainTexture = Bar67c;
                    break;
                case 23:
                    Patch8.GetComponent<Renderer>().material.mainTexture = Bar33c;
                    break;
                case 31:
                    Patch8.GetComponent<Renderer>().material.mainTexture = Sine100c;
                    break;
                case 32:
                    Patch8.GetComponent<Renderer>().material.mainTexture = Sine67c;
                    break;
                case 33:
                    Patch8.GetComponent<Renderer>().material.mainTexture = Sine33c;
                    break;
                case 41:
                    Patch8.GetComponent<Renderer>().material.mainTexture = CircleBlack;
                    break;
                case 42:
                    Patch8.GetComponent<Renderer>().material.mainTexture = CircleGrey;
                    break;
                case 43:
                    Patch8.GetComponent<Renderer>().material.mainTexture = CircleWhite;
                    break;
                case 51:
                    Patch8.GetComponent<Renderer>().material.mainTexture = PatchOcclusionHard;
                    break;
                case 52:
                    Patch8.GetComponent<Renderer>().material.mainTexture = PatchOcclusionSoft;
                    break;
            }



            // Same table, driven by field 84, the last patch code in the packet.
            switch (_patch9)
            {
                case 1:
                    Patch9.GetComponent<Renderer>().material.mainTexture = Empty;
                    break;
                case 2:
                    Patch9.GetComponent<Renderer>().material.mainTexture = Black;
                    break;
                case 3:
                    Patch9.GetComponent<Renderer>().material.mainTexture = Grey;
                    break;
                case 4:
                    Patch9.GetComponent<Renderer>().material.mainTexture = White;
                    break;
                case 11:
                    Patch9.GetComponent<Renderer>().material.mainTexture = Circles;
                    break;
                case 12:
                    Patch9.GetComponent<Renderer>().material.mainTexture = Triangles;
                    break;
                case 13:
                    Patch9.GetComponent<Renderer>().material.mainTexture = NaturalisticOne;
                    break;
                case 14:
                    Patch9.GetComponent<Renderer>().material.mainTexture = NaturalisticTwo;
                    break;
                case 15:
                    Patch9.GetComponent<Renderer>().material.mainTexture = NaturalisticThree;
                    break;
                case 16:
                    Patch9.GetComponent<Renderer>().material.mainTexture = NaturalisticFour;
                    break;
                case 17:
                    Patch9.GetComponent<Renderer>().material.mainTexture = NaturalisticFive;
                    break;
                case 21:
                    Patch9.GetComponent<Renderer>().material.mainTexture = Bar100c;
                    break;
                case 22:
                    Patch9.GetComponent<Renderer>().material.mainTexture = Bar67c;
                    break;
                case 23:
                    Patch9.GetComponent<Renderer>().material.mainTexture = Bar33c;
                    break;
                case 31:
                    Patch9.GetComponent<Renderer>().material.mainTexture = Sine100c;
                    break;
                case 32:
                    Patch9.GetComponent<Renderer>().material.mainTexture = Sine67c;
                    break;
                case 33:
                    Patch9.GetComponent<Renderer>().material.mainTexture = Sine33c;
                    break;
                case 41:
                    Patch9.GetComponent<Renderer>().material.mainTexture = CircleBlack;
                    break;
                case 42:
                    Patch9.GetComponent<Renderer>().material.mainTexture = CircleGrey;
                    break;
                case 43:
                    Patch9.GetComponent<Renderer>().material.mainTexture = CircleWhite;
                    break;
                case 51:
                    Patch9.GetComponent<Renderer>().material.mainTexture = PatchOcclusionHard;
                    break;
                case 52:
                    Patch9.GetComponent<Renderer>().material.mainTexture = PatchOcclusionSoft;
                    break;
            }

            // 0.0027778 × 360 is about 1.0, so a jitter of 90 shifts the texture by about 0.25 in
            // UV units and a jitter of 0 leaves it unshifted. The occluder gets no offset.
            Background.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(0.0027778f * _backgroundjitterx, 0.0027778f * _backgroundjittery);
            // Patch offsets use the same factor. Patch1 reads its jitter from fields 18 and 19,
            // and each later patch from 9 fields further on.
            Patch1.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(0.0027778f * _patch1jitterx, 0.0027778f * _patch1jittery);
            Patch2.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(0.0027778f * _patch2jitterx, 0.0027778f * _patch2jittery);
            Patch3.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(0.0027778f * _patch3jitterx, 0.0027778f * _patch3jittery);
            Patch4.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(0.0027778f * _patch4jitterx, 0.0027778f * _patch4jittery);
            Patch5.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(0.0027778f * _patch5jitterx, 0.0027778f * _patch5jittery);
            Patch6.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(0.0027778f * _patch6jitterx, 0.0027778f * _patch6jittery);
            Patch7.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(0.0027778f * _patch7jitterx, 0.0027778f * _patch7jittery);
            Patch8.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(0.0027778f * _patch8jitterx, 0.0027778f * _patch8jittery);
            Patch9.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(0.0027778f * _patch9jitterx, 0.0027778f * _patch9jittery);
            // Texture tiling equals 2.5 × scale on both axes: 1 gives 2.5 and 0.4 gives 1. A zero,
            // including a missing or unreadable field, collapses the tiling to 0, so the whole
            // surface samples a single point of the texture.
            Background.GetComponent<Renderer>().material.mainTextureScale = new Vector2(2.5f * _backgroundscale, 2.5f * _backgroundscale);
            // Patch tiling is 0.1 × scale, so 10 gives one copy of the texture across the patch.
            // As with the background, 0 collapses it to a single sampled point.
            Patch1.GetComponent<Renderer>().material.mainTextureScale = new Vector2(0.1f * _patch1scale, 0.1f * _patch1scale);
            Patch2.GetComponent<Renderer>().material.mainTextureScale = new Vector2(0.1f * _patch2scale, 0.1f * _patch2scale);
            Patch3.GetComponent<Renderer>().material.mainTextureScale = new Vector2(0.1f * _patch3scale, 0.1f * _patch3scale);
            Patch4.GetComponent<Renderer>().material.mainTextureScale = new Vector2(0.1f * _patch4scale, 0.1f * _patch4scale);
            Patch5.GetComponent<Renderer>().material.mainTextureScale = new Vector2(0.1f * _patch5scale, 0.1f * _patch5scale);
            Patch6.GetComponent<Renderer>().material.mainTextureScale = new Vector2(0.1f * _patch6scale, 0.1f * _patch6scale);
            Patch7.GetComponent<Renderer>().material.mainTextureScale = new Vector2(0.1f * _patch7scale, 0.1f * _patch7scale);
            Patch8.GetComponent<Renderer>().material.mainTextureScale = new Vector2(0.1f * _patch8scale, 0.1f * _patch8scale);
            Patch9.GetComponent<Renderer>().material.mainTextureScale = new Vector2(0.1f * _patch9scale, 0.1f * _patch9scale);
            // The occluder's world X is fixed at −10. Its Y and Z are 0.25 × the sent values, so 4
            // and −8 give (−10, 1, −2).
            Occlusion.transform.position = new Vector3(-10, 0.25f * _occlusionx, 0.25f * _occlusiony);
            // The depth field becomes negative world X, and x and y are multiplied by 0.2. Patch
            // fields z 5, x 10, y −5 give (−5, 2, −1).
            Patch1.transform.position = new Vector3(-_patch1z, 0.2f * _patch1x, 0.2f * _patch1y);
            Patch2.transform.position = new Vector3(-_patch2z, 0.2f * _patch2x, 0.2f * _patch2y);
            Patch3.transform.position = new Vector3(-_patch3z, 0.2f * _patch3x, 0.2f * _patch3y);
            Patch4.transform.position = new Vector3(-_patch4z, 0.2f * _patch4x, 0.2f * _patch4y);
            Patch5.transform.position = new Vector3(-_patch5z, 0.2f * _patch5x, 0.2f * _patch5y);
            Patch6.transform.position = new Vector3(-_patch6z, 0.2f * _patch6x, 0.2f * _patch6y);
            Patch7.transform.position = new Vector3(-_patch7z, 0.2f * _patch7x, 0.2f * _patch7y);
            Patch8.transform.position = new Vector3(-_patch8z, 0.2f * _patch8x, 0.2f * _patch8y);
            Patch9.transform.position = new Vector3(-_patch9z, 0.2f * _patch9x, 0.2f * _patch9y);
            // Every object gets a base rotation of (90, 0, −90) degrees, and the sent angle adds
            // to the X component only. An angle of 30 gives Euler (120, 0, −90).
            Background.transform.rotation = Quaternion.Euler(_backgroundangle + 90f, 0f, -90f);
            // Patches use the same base rotation and the same rule as the background, each with
            // its own angle field.
            Patch1.transform.rotation = Quaternion.Euler(_patch1angle + 90f, 0f, -90f);
            Patch2.transform.rotation = Quaternion.Euler(_patch2angle + 90f, 0f, -90f);
            Patch3.transform.rotation = Quaternion.Euler(_patch3angle + 90f, 0f, -90f);
            Patch4.transform.rotation = Quaternion.Euler(_patch4angle + 90f, 0f, -90f);
            Patch5.transform.rotation = Quaternion.Euler(_patch5angle + 90f, 0f, -90f);
            Patch6.transform.rotation = Quaternion.Euler(_patch6angle + 90f, 0f, -90f);
            Patch7.transform.rotation = Quaternion.Euler(_patch7angle + 90f, 0f, -90f);
            Patch8.transform.rotation = Quaternion.Euler(_patch8angle + 90f, 0f, -90f);
            Patch9.transform.rotation = Quaternion.Euler(_patch9angle + 90f, 0f, -90f);
            // Size 0 gives a scale of 1, so the occluder stays visible. Size 10 gives 8. The Y
            // scale is always 0, flattening the object along its local Y axis.
            Occlusion.transform.localScale = new Vector3(0.7f * _occlusionsize + 1, 0, 0.7f * _occlusionsize + 1);
            // Unlike the occluder, a patch scales from zero. Size 0, or an unreadable field,
            // shrinks it to nothing, while size 30 gives about 1.008 on X and Z.
            Patch1.transform.localScale = new Vector3(0.0336f * _patch1size, 0, 0.0336f * _patch1size);
            Patch2.transform.localScale = new Vector3(0.0336f * _patch2size, 0, 0.0336f * _patch2size);
            Patch3.transform.localScale = new Vector3(0.0336f * _patch3size, 0, 0.0336f * _patch3size);
            Patch4.transform.localScale = new Vector3(0.0336f * _patch4size, 0, 0.0336f * _patch4size);
            Patch5.transform.localScale = new Vector3(0.0336f * _patch5size, 0, 0.0336f * _patch5size);
            Patch6.transform.localScale = new Vector3(0.0336f * _patch6size, 0, 0.0336f * _patch6size);
            Patch7.transform.localScale = new Vector3(0.0336f * _patch7size, 0, 0.0336f * _patch7size);
            Patch8.transform.localScale = new Vector3(0.0336f * _patch8size, 0, 0.0336f * _patch8size);
            // Patch9 is the last object updated. Within each frame, textures are set first, then
            // offsets, tiling, positions, rotations and sizes; no step depends on an earlier one,
            // so that order does not change the result.
            Patch9.transform.localScale = new Vector3(0.0336f * _patch9size, 0, 0.0336f * _patch9size);
        }
    }
}
