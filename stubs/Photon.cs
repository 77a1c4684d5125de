// Stand-in for Photon PUN, the client of a game server that is not rebuilt here. The network state
// (master or not, the players, the room, the room list) is set by the host. An RPC reaches this
// client's [PunRPC] methods when it is meant for it; what is meant for the other client is kept in
// PhotonNetwork.sent, and the host delivers the other client's calls with PhotonView.Receive. PUN's
// callbacks are sent by the host with Host.Broadcast. Not PUN.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public enum PhotonTargets { All, Others, MasterClient }

[System.AttributeUsage(System.AttributeTargets.Method)]
public class PunRPC : System.Attribute { }

public class PhotonPlayer
{
    public string NickName;

    public PhotonPlayer(string nickName) { NickName = nickName; }
}

public class RoomInfo
{
    public Hashtable CustomProperties = new Hashtable();
}

public class Room : RoomInfo
{
    public bool IsOpen = true;
    public bool IsVisible = true;
}

public class PhotonView : MonoBehaviour
{
    public int viewID;

    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        bool master = target == PhotonTargets.MasterClient && PhotonNetwork.isMasterClient;
        if (!master) PhotonNetwork.sent.Add(new PhotonNetwork.Sent { method = methodName, parameters = parameters });
        if (master || target == PhotonTargets.All) Receive(methodName, parameters);
    }

    public void RPC(string methodName, PhotonPlayer targetPlayer, params object[] parameters)
    {
        if (targetPlayer == PhotonNetwork.player) Receive(methodName, parameters);
        else PhotonNetwork.sent.Add(new PhotonNetwork.Sent { method = methodName, parameters = parameters });
    }

    // Runs the [PunRPC] method of that name on this view's object, as when the call arrives.
    public void Receive(string methodName, params object[] parameters)
    {
        foreach (MonoBehaviour script in GetComponents<MonoBehaviour>())
        {
            MethodInfo method = Host.Find(script.GetType(), methodName, parameters.Length);
            if (method != null && method.IsDefined(typeof(PunRPC), true)) Host.Invoke(script, method, parameters);
        }
    }
}

public static class PhotonNetwork
{
    public class Sent
    {
        public string method;
        public object[] parameters;
    }

    public static bool isMasterClient;
    public static bool connected;
    public static PhotonPlayer player;
    public static PhotonPlayer[] playerList;
    public static PhotonPlayer[] otherPlayers { get { return System.Array.FindAll(playerList, p => p != player); } }
    public static Room room;
    public static RoomInfo[] roomList;
    public static int sendRate;
    public static int sendRateOnSerialize;

    // RPCs sent towards the other client, oldest first.
    public static readonly List<Sent> sent = new List<Sent>();

    static PhotonNetwork() { Reset(); }

    public static RoomInfo[] GetRoomList() { return roomList; }

    public static void LoadLevel(string levelName) { SceneManager.LoadScene(levelName); }

    public static bool LeaveRoom(bool becomeInactive = true)
    {
        room = null;
        Host.Broadcast("OnLeftRoom");
        return true;
    }

    public static void Disconnect()
    {
        room = null;
        connected = false;
    }

    // Clones the prefab registered under that resource path.
    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group)
    {
        GameObject go = UnityEngine.Object.Instantiate(Host.prefabs[prefabName]);
        go.transform.position = position;
        return go;
    }

    internal static void Reset()
    {
        isMasterClient = false;
        connected = true;
        player = new PhotonPlayer("");
        playerList = new[] { player };
        room = null;
        roomList = new RoomInfo[0];
        sent.Clear();
    }
}
