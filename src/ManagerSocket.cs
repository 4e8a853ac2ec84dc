/*
 * Connects a TcpClient on Start. Each LateUpdate it reads the available bytes into a 4096-byte
 * buffer and splits them into length-prefixed frames, whose payloads collect in dataList.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Net.Sockets;

public class ManagerSocket : MonoBehaviour {

    public string host;
    public int port;
    private TcpClient client;
    private NetworkStream stream;
    private byte[] recvBuffer;
    private int offset;

    private List<byte[]> dataList;

	// Use this for initialization
	void Awake () 
    {
        recvBuffer = new byte[4096];
        client = new TcpClient();
        dataList = new List<byte[]>();
	}

    void Start()
    {
        client.Connect(host, port);
        stream = client.GetStream();
    }
	
	// Update is called once per frame
	void LateUpdate () 
    {
        while (stream.DataAvailable)
        {
            if (offset < recvBuffer.Length)
            {
                int r = stream.Read(recvBuffer, offset, recvBuffer.Length - offset);
                offset += r;
            }
            else 
            {
                // A valid frame size never exceeds the buffer length, so a full buffer always
                // holds a complete frame or is discarded as invalid. Parsing here therefore always
                // frees space.
                ParseRecvData();
            }
        }

        ParseRecvData();
	}

    private void ParseRecvData()
    {
        int index = 0;
        while (offset - index >= 2)
        {
            // Each frame starts with a 2-byte size in the machine's byte order, and the size
            // counts the prefix itself. On a little-endian device, 05 00 AA BB CC is one frame
            // with the 3-byte payload AA BB CC.
            ushort size = BitConverter.ToUInt16(recvBuffer, index);
            // A size below 2 or above the buffer length discards everything buffered.
            if (size < 2 || size > recvBuffer.Length)
            {
                offset = 0;
                return;
            }
            if (offset - index >= size)
            {
                byte[] data = new byte[size - 2];
                Array.Copy(recvBuffer, index + 2, data, 0, size - 2);
                dataList.Add(data);

                index += size;
            }
            else 
            {
                break;
            }
        }

        if (index > 0)
        {
            // Moves any partial frame to the start of the buffer.
            Array.Copy(recvBuffer, index, recvBuffer, 0, offset - index);
            offset -= index;
        }
    }

    public void Send(byte[] data)
    {
        stream.Write(data, 0, data.Length);
    }

}
