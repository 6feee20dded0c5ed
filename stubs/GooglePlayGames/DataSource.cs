// Stand-in for GooglePlayGames.BasicApi's DataSource (a local file has no cache to choose).
namespace GooglePlayGames.BasicApi
{
    public enum DataSource
    {
        ReadCacheOrNetwork
    }
}
