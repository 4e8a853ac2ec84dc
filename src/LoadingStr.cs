/*
 * Holds a shared static scene name that the loading panel passes with a scene-change event on
 * Start; it stays null until assigned.
 */
using UnityEngine;
using Core.MVC;
using Core.CSV;
using Core.GAMELOGIC;
public static class LoadingStr
{
    public static string LoadingName = null;
}
