// Stand-in for the game's server (NetManager2's http://game-api.example/projectb/<name>).
var app = WebApplication.CreateBuilder(args).Build();
app.Run();
