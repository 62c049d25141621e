// Stand-in game server: area.hallHandler.showHall (the client reads only the code).
using System.Text.Json.Nodes;

namespace GameServer;

public static class HallRoutes
{
    public static void Register(Server server)
    {
        server.Routes["area.hallHandler.showHall"] = (s, b) => new JsonObject { ["code"] = 200 };
    }
}
