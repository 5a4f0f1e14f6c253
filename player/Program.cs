// Does the Unity player's part for Vizi: fills its Inspector fields as the scene would, calls Start,
// then Update about 60 times a second, and OnApplicationQuit when a line is entered or input ends.
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

public static class Player
{
    /// <summary>A Vizi whose Texture and GameObject fields hold placeholders named after the field.</summary>
    public static Vizi Create()
    {
        Vizi vizi = new Vizi();
        foreach (FieldInfo field in typeof(Vizi).GetFields())
        {
            if (field.FieldType == typeof(Texture))
                field.SetValue(vizi, new Texture { name = field.Name });
            else if (field.FieldType == typeof(GameObject))
                field.SetValue(vizi, new GameObject(field.Name));
        }
        return vizi;
    }

    /// <summary>Calls a private message method such as Update by name, as Unity does.</summary>
    public static void Call(Vizi vizi, string method)
    {
        typeof(Vizi).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(vizi, null);
    }

    static void Main(string[] args)
    {
        Vizi vizi = Create();
        if (args.Length > 0)
            vizi.UDPPort = int.Parse(args[0]);
        vizi.Start();
        Console.WriteLine("Listening on UDP port " + vizi.UDPPort + "; enter a line to quit.");

        Task<string> input = Task.Run(Console.In.ReadLine);
        string shown = vizi.UDPPacket;
        while (!input.IsCompleted)
        {
            string packet = vizi.UDPPacket;
            Call(vizi, "Update");
            if (!ReferenceEquals(packet, shown))
            {
                shown = packet;
                Console.Write(Scene(vizi));
            }
            Thread.Sleep(16);
        }
        Call(vizi, "OnApplicationQuit");
    }

    /// <summary>One line for each object that Update lays out, and one for the screen.</summary>
    public static string Scene(Vizi vizi)
    {
        StringBuilder scene = new StringBuilder();
        foreach (FieldInfo field in typeof(Vizi).GetFields().Where(f => f.FieldType == typeof(GameObject) && f.Name != "Display"))
        {
            GameObject gameObject = (GameObject)field.GetValue(vizi);
            Material material = gameObject.GetComponent<Renderer>().material;
            Transform transform = gameObject.transform;
            scene.AppendLine(gameObject.name + ": texture " + (material.mainTexture?.name ?? "none")
                + ", offset " + material.mainTextureOffset + ", tiling " + material.mainTextureScale
                + ", position " + transform.position + ", rotation " + transform.rotation.eulerAngles
                + ", scale " + transform.localScale);
        }
        scene.AppendLine("Screen: " + Screen.fullScreenMode + ", " + Screen.width + " x " + Screen.height
            + ", vSyncCount " + QualitySettings.vSyncCount + ", runInBackground " + Application.runInBackground);
        return scene.ToString();
    }
}
