/* Stands in for the ZyGames SDK: only its namespace is imported by the scripts; nothing in it is used. */
namespace ZyGames
{
    public static class ZyGamesSdk
    {
    }
}
