/*
 * Scene ids of the controller lists in ManagerController.
 */
namespace Tm.Core
{
    public enum GameScene
    {
        Main = 0,
        Battle = 1,
        Preview = 4
    }
}
