/*
 * Lists battle states, from none through item selection, play and pause to game over.
 */
using UnityEngine;
using Core.CSV;
using Core.MVC;
public enum GameState
{ 
    GS_NONE,
    GS_Select_AttackItem,
    GS_Game_Play,
    GS_Game_Pause,
    GS_Game_Over
}
