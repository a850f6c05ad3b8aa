/*
 * Base for HTTP requests whose subclasses set cmd and path; GetData posts cmd, app_id and
 * secret_key as form fields.
 */
using Pathfinding.Serialization.JsonFx;
using UnityEngine;

public class HttpRequestBase
{
    protected string cmd;
    public string path;
    protected int appId = 20;
    protected string secKey = "YOUR_SECRET_KEY";

    /// <summary>
    /// The form is created once per request object, so each extra GetData call appends the same
    /// fields again.
    /// </summary>
    private WWWForm form = new WWWForm();

    public virtual WWWForm GetData()
    {
        form.AddField("cmd", cmd);
        form.AddField("app_id", appId);
        form.AddField("secret_key", secKey);

        return form;
    }

    public HttpRequestBase()
    {
    }
}
