// Stand-in for the licensing server, for local runs and tests only. It always refuses: it keeps no
// state, holds no keys and issues no tokens. Every POST, whatever its path, is answered by the
// shape of its JSON body (field names as in src/Activation/NetworkLicenseData.cs).
using System.Text.Json;

var app = WebApplication.Create(args);

app.MapPost("/{**path}", async (HttpRequest request) =>
{
    using var body = await JsonDocument.ParseAsync(request.Body);
    var root = body.RootElement;
    string Field(string name) => root.TryGetProperty(name, out var value) ? value.ToString() : string.Empty;

    if (root.TryGetProperty("LicenseKey", out _))
        return Results.Json(new { error = $"License key '{Field("LicenseKey")}' was not found for product {Field("ProductKey")}." }, statusCode: 404);
    if (root.TryGetProperty("InstallId", out _))
        return Results.Json(new { error = $"No trial can be started for product {Field("ProductKey")} and {Field("Email")}." }, statusCode: 403);
    if (root.TryGetProperty("Token", out _))
        return Results.Json(new { status = "revoked" });
    return Results.BadRequest();
});

app.Run();
