/*
 * Numbers socket event codes upward from 901: connect, close, error and data, ending at 904.
 */
using UnityEngine;

public enum SocketEvents
{
	SOCKET_CONNECT = 901,
	SOCKET_CLOSE,
	SOCKET_ERROR,
	SOCKET_DATA,
}
