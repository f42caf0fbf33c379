// Stand-in for the club's site, fitnessclub.example, which can't be had here: its five addresses,
// each answer computed from the JSON data file given first. It listens on http://127.0.0.1:5080
// unless --urls says otherwise; the app reaches it as its http proxy.
using System.Globalization;
using System.Text.Json.Nodes;

public static class Sito
{
    public static void Main(string[] args)
    {
        Crea(args).Run();
    }

    public static WebApplication Crea(string[] args)
    {
        var dati = JsonNode.Parse(File.ReadAllText(args[0]));
        var builder = WebApplication.CreateBuilder(args.Skip(1).ToArray());
        if (builder.Configuration["urls"] == null)
            builder.WebHost.UseUrls("http://127.0.0.1:5080");
        var app = builder.Build();

        app.MapGet("/api/get_category_posts", (string slug) =>
        {
            var categoria = dati["categorie"].AsArray().FirstOrDefault(c => (string)c["slug"] == slug)?.DeepClone().AsObject();
            if (categoria == null)
                return Json(new JsonObject { ["status"] = "error" });
            var posts = categoria["posts"];
            categoria.Remove("posts");
            return Json(new JsonObject { ["status"] = "ok", ["category"] = categoria, ["posts"] = posts });
        });
        app.MapGet("/eventiJson.php", () => Json(new JsonArray(dati["corsi"].AsArray()
            .Where(c => DateTime.Parse((string)c["Data"], CultureInfo.InvariantCulture) >= DateTime.Today)
            .Select(c => c.DeepClone()).ToArray())));
        app.MapGet("/galleriaJson.php", () => Json(dati["galleria"]));
        app.MapGet("/timer/listaCentri.php", () => Json(new JsonArray(dati["trainers"].AsArray()
            .GroupBy(t => (string)t["Citta"])
            .Select(citta => new JsonObject { ["Nome"] = citta.Key, ["Trainers"] = new JsonArray(citta.Select(t => t.DeepClone()).ToArray()) })
            .ToArray())));
        app.MapGet("/timer/qualificheTrainer.php", (string trainer) => Json(dati["qualifiche"][trainer ?? ""] ?? new JsonArray()));
        return app;
    }

    static IResult Json(JsonNode risposta)
    {
        return Results.Content(risposta.ToJsonString(), "application/json");
    }
}
