/*
 * Identifies scenes; the menu and pause panels pass these with ChangeSceneBegin events.
 */
using UnityEngine;

public enum SceneNames
{
    SceneBattlePre,
    SceneBattlefield,
    SceneCastleEdit,
    SceneLevel,
    ScenePreview
}
