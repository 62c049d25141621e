// Stand-in game server: routes (placeholder).
using System.Text.Json.Nodes;

namespace GameServer;

public static class TableRoutes
{
    public static void Register(Server server)
    {
    }
}
