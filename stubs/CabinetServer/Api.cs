/*
 * Stands in for the Cabinet Web API server: the plumbing every route shares. A route's handler
 * gets a Call with the query, the body and the signed-in user. It returns the object to send as
 * JSON, or an IResult for a raw reply. Tokens are checked before the handler runs, and an
 * unknown one answers 500 "InvalidTokenException" as the library expects. ApiError becomes 400
 * for a missing or malformed parameter, or 500 with a cabineterror header naming the problem.
 */
using Cabinet.Portable.Models;
using Newtonsoft.Json;

public class ApiError : Exception
{
    public int Status;
    public ApiError(int status, string message) : base(message) { Status = status; }
    public static ApiError NotFound(string what) => new ApiError(500, what + " not found");
}

public class Call
{
    public HttpContext Ctx;
    public Store Store;
    public User User;
    public string Body;
    public IFormCollection Form;

    public string Q(string name) => Ctx.Request.Query[name].FirstOrDefault();

    /// <summary>
    /// A required whole number from the query; missing or malformed answers 400.
    /// </summary>
    public int Int(string name)
    {
        if (!int.TryParse(Q(name), out int value)) throw new ApiError(400, "Parameter " + name + " is missing or not a number");
        return value;
    }

    public int Int(string name, int fallback) => Q(name) == null ? fallback : Int(name);

    public bool Bool(string name) => string.Equals(Q(name), "true", StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// The JSON body as T; an empty or malformed body answers 400.
    /// </summary>
    public T Read<T>()
    {
        try
        {
            T value = JsonConvert.DeserializeObject<T>(Body ?? "");
            if (value == null) throw new ApiError(400, "The request body is empty");
            return value;
        }
        catch (JsonException e)
        {
            throw new ApiError(400, e.Message);
        }
    }

    public User RequireUser()
    {
        string token = Q("Token") ?? "";
        User = Store.Sessions.GetValueOrDefault(token);
        if (User == null) throw new ApiError(500, "InvalidTokenException");
        return User;
    }
}

public static class Api
{
    /// <summary>
    /// Maps one verb and path. Routes are matched case-insensitively, as the library writes
    /// "/api/Folder" and "/api/folder" for the same resource.
    /// </summary>
    public static void Map(this WebApplication app, string verb, string path, Func<Call, object> handler, bool anonymous = false)
    {
        app.MapMethods(path, new[] { verb }, async (HttpContext ctx, Store store) =>
        {
            Call call = new Call { Ctx = ctx, Store = store };
            if (ctx.Request.HasFormContentType)
                call.Form = await ctx.Request.ReadFormAsync();
            else
                call.Body = await new StreamReader(ctx.Request.Body).ReadToEndAsync();
            object result;
            string json = null;
            try
            {
                // Replies are serialised here, inside the lock, as a lazy query reads the store
                // and may throw its ApiError only while it is enumerated.
                lock (store)
                {
                    if (!anonymous) call.RequireUser();
                    result = handler(call);
                    if (!(result is IResult)) json = JsonConvert.SerializeObject(result);
                }
            }
            catch (ApiError e)
            {
                ctx.Response.StatusCode = e.Status;
                if (e.Status == 500 && e.Message != "InvalidTokenException")
                    ctx.Response.Headers["cabineterror"] = e.Message;
                ctx.Response.ContentLength = System.Text.Encoding.UTF8.GetByteCount(e.Message);
                await ctx.Response.WriteAsync(e.Message);
                return;
            }
            if (result is IResult raw)
            {
                await raw.ExecuteAsync(ctx);
                return;
            }
            ctx.Response.ContentType = "application/json";
            await ctx.Response.WriteAsync(json);
        });
    }
}
