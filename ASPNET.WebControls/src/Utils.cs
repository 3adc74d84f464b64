using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using System.IO;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Reflection;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Globalization;

namespace ASPNET.WebControls
{
    #region --- Utils ---
    /// <summary>
    /// <para>Class containing misc utility functions.</para>
    /// </summary>
    internal class Utils
    {
        /// <summary>
        /// Serializes with the runtime type, not the declared one, so the XML must be read back
        /// with that same type. A null object gives null.
        /// </summary>
        public static string ConvertToString(object objectToConvert)
        {
            string ret = null;
            if (objectToConvert != null)
            {
                Type t = objectToConvert.GetType();
                XmlSerializer ser = new XmlSerializer(t);
                using (StringWriter sw = new StringWriter(CultureInfo.InvariantCulture))
                {
                    ser.Serialize(sw, objectToConvert);
                    ret = sw.ToString();
                }
            }
            return ret;
        }
        /// <summary>
        /// Null or empty XML gives null. objectType must match the type the XML was written with,
        /// or Deserialize throws.
        /// </summary>
        public static object ConvertToObject(string xml, Type objectType)
        {
            object ret = null;
            if (!String.IsNullOrEmpty(xml))
            {
                using (StringReader sr = new StringReader(xml))
                {
                    XmlSerializer ser = new XmlSerializer(objectType);
                    ret = ser.Deserialize(sr);
                }
            }
            return ret;
        }

        /// <summary>
        /// <para>Get the current application path.</para>
        /// </summary>
        public static string ApplicationPath
        {
            get
            {
                string appPath = "/";
                if (HttpContext.Current != null)
                    appPath = HttpContext.Current.Request.ApplicationPath;
                // The root application "/" becomes an empty string, so callers can prepend it to
                // "/path" without doubling the slash. Outside a request the result is also empty.
                return appPath == "/" ? String.Empty : appPath;
            }
        }

        /// <summary>
        /// sFileName is the full manifest resource name. Any failure is rethrown with that name,
        /// including a missing resource, where the null stream makes StreamReader throw.
        /// </summary>
        public static string GetResourceContent(string sFileName)
        {
            try
            {
                System.IO.Stream stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(sFileName);
                System.IO.StreamReader reader = new System.IO.StreamReader(stream);
                return reader.ReadToEnd();
            }
            catch (Exception ex)
            {
                throw new Exception("Could not read resource \"" + sFileName + "\": " + ex);
            }
        }

        /// <summary>
        /// <para>Get the absolute URL of the response.</para>
        /// </summary>
        /// <param name="oContext">HttpContext</param>
        /// <returns>Scheme + Host + Root + ApplyAppPathModifier(RawURL)</returns>
        public static string GetResponseUrl(HttpContext oContext)
        {
            string sUrl =  oContext.Request.Url.Scheme +
                                Uri.SchemeDelimiter +
                                oContext.Request.Url.Host +
                                ( oContext.Request.Url.IsDefaultPort ? "" : ":" + oContext.Request.Url.Port ) +
                                oContext.Response.ApplyAppPathModifier(oContext.Request.RawUrl);

            // Only '<' is percent-encoded; every other character of the raw URL passes through as
            // received.
            sUrl = sUrl.Replace("<", "%3C");
            return sUrl;
        }

        /// <summary>
        /// <para>Convert a ClientEvent to a Javascript associative array.</para>
        /// </summary>
        /// <param name="ce">Collection of client-side events</param>
        /// <returns>Client-side events as a JavaScript associative array</returns>
        public static string ConvertClientEventsToJsObject(ClientEvents ce)
        {
            // A null collection becomes the JavaScript literal null rather than an empty object.
            if (ce == null)
                return "null";

            StringBuilder jsArray = new StringBuilder();
            jsArray.Append("{");
            bool first = true;			
            foreach (string key in ce.Handlers.Keys)
            {
                if (first)
                    first = false;
                else
                    jsArray.Append(",");
                // Each handler value is emitted verbatim, so it must already be a JavaScript
                // expression, e.g. {'onLoad':myFn,'onClick':function(){}}.
                jsArray.Append("'").Append(key).Append("':").Append(ce.Handlers[key]);
            }
            jsArray.Append("}");

            return jsArray.ToString();
        }

        /// <summary>
        /// <para>Convert C# DateTime to Javascript Date.</para>
        /// </summary>
        /// <param name="d">A C# DateTime to convert</param>
        /// <returns>A Javascript Date</returns>
        public static string ConvertDateTimeToJsDate(DateTime d)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("new Date(");
            sb.Append(d.Year);
            sb.Append(",");
            // JavaScript months are zero-based, so month 3 is written as 2. The client builds the
            // Date in browser local time and ignores DateTime.Kind.
            sb.Append(d.Month - 1);
            sb.Append(",");
            sb.Append(d.Day);
            sb.Append(",");
            sb.Append(d.Hour);
            sb.Append(",");
            sb.Append(d.Minute);
            sb.Append(",");
            sb.Append(d.Second);
            // Milliseconds are written only when nonzero; the Date constructor treats an omitted
            // value as 0.
            if (d.Millisecond > 0)
            {
                sb.Append(",");
                sb.Append(d.Millisecond);
            }		
            sb.Append(")");
            return sb.ToString();
        }

        /// <summary>
        /// <para>Convert a string to a javascript string (inverting quote and escaping)</para>
        /// </summary>
        /// <param name="s">A string, can be null</param>
        /// <returns>A Javascript string</returns>
        public static string ConvertStringToJSString(string s)
        {
            if (s == null)
                return "null";
            // Backslashes are doubled first so the backslashes added by later escapes are not
            // doubled again. CR is dropped and LF becomes \n, so "a\r\nb" gives 'a\nb'.
            return "'" + s.Replace("\\", "\\\\").Replace("'", "\\'").
                Replace("\r","").Replace("\n", "\\n") + "'";
        }

        /// <summary>
        /// <para>Convert a CSS Unit to a Javascript constant</para>
        /// </summary>
        /// <param name="u">The CSS Unit</param>
        /// <returns>A Javascript constant</returns>
        public static string ConvertUnitToJSConstant(Unit u)
        {
            // Empty gives null. Pixels give a bare number, e.g. Unit.Pixel(5) gives 5. Other units
            // keep their suffix in quotes, e.g. '50%'.
            if (u == Unit.Empty)
                return "null";
            else if (u.Type == UnitType.Pixel)
                return u.Value.ToString();
            else
                return "'" + u.ToString() + "'";
        }

        /// <summary>
        /// <para>Convert a partial URL to a full URL (~ is the home directory).</para>
        /// </summary>
        /// <param name="oContext">HttpContext</param>
        /// <param name="sBaseUrl">Base partial URL</param>
        /// <param name="sUrl">Partial URL to convert</param>
        public static string ConvertUrl(HttpContext oContext, string sBaseUrl, string sUrl)
        {
            // Check for blank Url or non-relative Url and return it unchanged
            if (sUrl == null || sUrl == String.Empty || IsUrlAbsolute(sUrl))
            {
                // Null, empty and absolute URLs come back unchanged.
                return sUrl;
            }
			
            // Check for urls with ~/
            if (sUrl.StartsWith("~") && oContext != null && oContext.Request != null)
            {
                String sAppPath = oContext.Request.ApplicationPath;
                // Trims the slash so that at the root "~/img/a.gif" becomes "/img/a.gif", not
                // "//img/a.gif". Under "/shop" it becomes "/shop/img/a.gif".
                if(sAppPath.EndsWith("/"))
                {
                    sAppPath = sAppPath.Substring(0, sAppPath.Length-1);
                }
                return sUrl.Replace("~", sAppPath);
            }

            // sBaseUrl must not be null here; empty means there is no base to join.
            if (sBaseUrl != String.Empty)
            {
                // Check for urls with ~/ in baseUrl
                if (sBaseUrl.StartsWith("~") && oContext != null && oContext.Request != null)
                {
                    String sAppPath = oContext.Request.ApplicationPath;
                    if(sAppPath.EndsWith("/"))
                    {
                        sAppPath = sAppPath.Substring(0, sAppPath.Length-1);
                    }
                    sBaseUrl = sBaseUrl.Replace("~", sAppPath);
                }
				
                // Remove trailing slash
                if(sBaseUrl.EndsWith("/"))
                {
                    sBaseUrl = sBaseUrl.Substring(0, sBaseUrl.Length-1);
                }

                // Remove starting slash
                if(sUrl.StartsWith("/"))
                {
                    sUrl = sUrl.Substring(1, sUrl.Length-1);
                }

                // Joins with exactly one slash: base "/app/" and "/img.gif" give "/app/img.gif".
                return sBaseUrl + "/" + sUrl;
            }

            // No contextual information for conversion
            return sUrl;
        }

        /// <summary>
        /// <para>Find a control relatively to another control given its unique id (control id or output id).</para>
        /// </summary>
        /// <param name="oTopControl">Root control</param>
        /// <param name="oSourceControl">Exclude branch from this contol</param>
        /// <param name="sId">Id of the control to find</param>
        /// <returns>Control if found, else null</returns>
        private static Control FindControl(Control oTopControl, Control oSourceControl, string sId)
        {
            // Matches either ID or UniqueID. The search is depth-first, and the first match in
            // child order wins.
            if(oTopControl.ID == sId || oTopControl.UniqueID == sId)
            {
                return oTopControl;
            }
            else if(oTopControl.HasControls())
            {
                foreach(Control oControl in oTopControl.Controls)
                {
                    // The branch is skipped only among the direct children of oTopControl;
                    // recursive calls pass null, so deeper levels skip nothing.
                    if(oControl != oSourceControl)
                    {
                        if(oControl.ID == sId || oControl.UniqueID == sId)
                        {
                            return oControl;
                        }
                        else if (oControl.HasControls())
                        {
                            Control oLocalControl = FindControl(oControl, null, sId);
                            if(oLocalControl != null)
                            {
                                return oLocalControl;
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// <para>Find a control relatively to another control given by its unique id (control id or output id).</para>
        /// </summary>
        /// <param name="oControl">Connected control</param>
        /// <param name="sId">Id of the control to find</param>
        /// <returns>Control if found, else null</returns>
        public static Control FindControl(Control oControl, string sId)
        {
            // Searches oControl's own subtree first, then climbs through naming containers and
            // skips the branch already searched at each level. oControl must have a naming
            // container, otherwise the first upward search gets a null root.
            // Try in all the children
            Control oFoundControl = FindControl(oControl, null, sId);
            if(oFoundControl != null) return oFoundControl;

            // Then try in the parents.
            Control oTopParentControl = oControl.NamingContainer;
            Control oSourceParentControl = oControl;

            do  // Bubble levels up...
            {
                oFoundControl = FindControl(oTopParentControl, oSourceParentControl, sId);
                if(oFoundControl != null) return oFoundControl;
                // Now start again one level higher
                if(oTopParentControl.NamingContainer == null)
                {
                    break;	// can't go higher
                }
                else if(oTopParentControl.NamingContainer == oTopParentControl)
                {
                    break;
                }
                else
                {
                    oSourceParentControl = oTopParentControl;
                    oTopParentControl = oTopParentControl.NamingContainer;
                }
            }while(true);

            // Not found
            return null;
        }
		
        /// <summary>
        /// <para>Check if an url is absolute.</para>
        /// </summary>
        /// <param name="url">Url to check</param>
        /// <returns>True if url is absolute</returns>
        public static bool IsUrlAbsolute(string url)
        {
            if(url == null) return false;
            string[] absoluteUrlPrefixes = {"about:", "file:///", "ftp://", "gopher://", "http://", "https://", "javascript:", "mailto:", "news:", "res://", "telnet://", "view-source:"} ;		
            foreach(string absoluteUrlPrefix in absoluteUrlPrefixes)
            {
                if(url.StartsWith(absoluteUrlPrefix))
                {
                    return true;			
                }
            }
            return false;
        }

        /// <summary>
        /// <para>Parse a String as a ClientTargetLevel.</para>
        /// </summary>
        /// <param name="o">String to parse</param>
        /// <param name="defaultValue">Default value</param>
        /// <returns>A ClientTargetLevel</returns>
        public static ClientTargetLevel ParseClientTargetLevel(object o, ClientTargetLevel defaultValue)
        {
            // Null or empty gives the default. Parsing ignores case, and Enum.Parse also accepts
            // numeric strings. Any failure becomes a FormatException that names the input.
            if(o == null || o.ToString() == "")
            {
                return defaultValue;
            }
            try
            {
                return (ClientTargetLevel)Enum.Parse(typeof(ClientTargetLevel), o.ToString(), true);
            }
            catch
            {
                throw new System.FormatException("'" + o.ToString() + "' can not be parsed as a ClientTargetLevel.");
            }
        }

        /// <summary>
        /// <para>Parse a String as a TransitionType.</para>
        /// </summary>
        /// <param name="o">String to parse</param>
        /// <returns>A TransitionType</returns>
        public static TransitionType ParseTransitionType(object o)
        {
            // Null or empty gives None; otherwise the rules of ParseClientTargetLevel apply.
            if (o == null || o.ToString() == "")
            {
                return TransitionType.None;
            }
            try
            {
                return (TransitionType)Enum.Parse(typeof(TransitionType), o.ToString(), true);
            }
            catch
            {
                throw new System.FormatException("'" + o.ToString() + "' can not be parsed as a TransitionType.");
            }
        }
    }
    #endregion

    #region --- JavaScriptArray ---
    /// <summary>
    /// <para>Class used for converting a C# Array to a Javascript array.</para>
    /// </summary>
    internal class JavaScriptArray : ArrayList
    {
        private JavaScriptArrayType type;

        public JavaScriptArray()
        {
        }

        public JavaScriptArray(JavaScriptArrayType type)
        {
            this.type = type;
        }

        public JavaScriptArray(ICollection c)
        {
            if (c != null)
                AddRange(c);
        }

        public JavaScriptArrayType Type
        {
            get { return type; }
            set { type = value; }
        }

        /// <summary>
        /// Only Sparse uses index/value pairs; every other Type value renders dense.
        /// </summary>
        public override string ToString()
        {
            if (Type == JavaScriptArrayType.Sparse)
                return ToSparseString();
            else
                return ToDenseString();
        }

        /// <summary>
        /// Emits a flat list of index,value pairs and skips null items, items whose string is
        /// empty, and Unit.Empty. Indices count the skipped items too, so {"a", null, true} gives
        /// [0,'a',2,1].
        /// </summary>
        private string ToSparseString()
        {
            ArrayList al = new ArrayList();
            int i = 0;

            foreach (object o in this)
            {
                if ((o != null) && (o.ToString() != string.Empty) && ! ((o is Unit) && ((Unit)o == Unit.Empty)))
                {
                    al.Add(i.ToString());
                    if (o is String)
                        al.Add("'" + ((string)o).Replace("\\", "\\\\").Replace("'", "\\'").Replace("\n", "\\n").Replace("\r", "\\r").Replace("\t", "\\t") + "'");
                    else if (o is bool)
                        al.Add((bool)o ? "1" : "0");
                    else if (o is JavaScriptArray)
                        al.Add(o.ToString());
                    else if (o is ArrayList)
                        al.Add(new JavaScriptArray((ArrayList)o).ToString());
                    else if (o is Array)
                        al.Add(new JavaScriptArray((Array)o).ToString());
                    else if (o is Unit)
                        al.Add(Utils.ConvertUnitToJSConstant((Unit)o));
                    else if (o is System.DateTime)
                        al.Add(Utils.ConvertDateTimeToJsDate((System.DateTime)o));
                    else if (o is System.Enum)
                        al.Add(((int)o).ToString());
                    else if (o is System.Drawing.Color)
                        al.Add("'" + ColorTranslator.ToHtml((System.Drawing.Color)o) + "'");
                    else
                        al.Add(o.ToString());
                }
                i++;
            }
            return "[" + string.Join(",", (string[])al.ToArray(typeof(string))) + "]";
        }

        /// <summary>
        /// Skipped items are counted and written as holes only before the next real value, so
        /// trailing empties are dropped. {"a", null, null, "b", null} gives ['a',,,'b'], which has
        /// length 4.
        /// </summary>
        private string ToDenseString()
        {
            ArrayList al = new ArrayList();
            int i = 0;

            foreach (object o in this)
            {
                if ((o == null) || (o.ToString() == string.Empty) || ( (o is Unit) && ((Unit)o == Unit.Empty) ))
                    i++;
                else
                {
                    for (int j = 0; j < i; j++)
                        al.Add(null);

                    if (o is string)
                        al.Add(string.Format("'{0}'", ((string)o).Replace("\\", "\\\\").Replace("'", "\\'").Replace("\n", "\\n").Replace("\r", "\\r").Replace("\t", "\\t")));
                    else if (o is JavaScriptArray)
                        al.Add(o.ToString());
                    else if (o is ArrayList)
                        al.Add(new JavaScriptArray((ArrayList)o).ToString());
                    else if (o is Array)
                        al.Add(new JavaScriptArray((Array)o).ToString());
                    else if (o is bool)
                        al.Add((bool)o ? "1" : "0");
                    else if (o is Unit)
                        al.Add(Utils.ConvertUnitToJSConstant((Unit)o));
                    else if (o is System.DateTime)
                        al.Add(Utils.ConvertDateTimeToJsDate((System.DateTime)o));
                    else if (o is System.Enum)
                        al.Add(((int)o).ToString());
                    else if (o is System.Drawing.Color)
                        al.Add("'" + ColorTranslator.ToHtml((System.Drawing.Color)o) + "'");
                    else
                        al.Add(o.ToString());
                    i = 0;
                }
            }

            // string.Join writes null entries as empty text, which produces the holes, e.g.
            // [,'a'].
            string[] s = (string[])al.ToArray(typeof(string));
            return string.Format("[{0}]", string.Join(",", s));
        }
    }
    #endregion

    #region --- EventInfo ---
    /// <summary>
    /// <para>Class that matches an event with a command.</para>
    /// </summary>
    internal class EventInfo
    {
        /// <summary>
        /// <para>Pairs of Control Event / Client Side Function Name.</para>
        /// </summary>
        public static NameValueCollection Events;

        /// <summary>
        /// Format templates: {0} is the client function and {1}, {2} are arguments placed inside
        /// single quotes, so they must be JavaScript-escaped first. The trailing "return false"
        /// cancels the element's default action.
        /// </summary>
        static EventInfo()
        {
            Events = new NameValueCollection();
            Events.Add("Sorting", "{0}('{1}');return false;");
            Events.Add("ReBindData", "{0}();return false;");
            Events.Add("Command", "{0}('{1}','{2}');return false;");
        }
    }
    #endregion

    #region ---PageParameters---
    internal class PageParameters
    {
        public static string GetPageSizeField(string controlID)
        {
            // Gives "<controlID>_PageSize", e.g. "Grid1_PageSize". The two methods below follow
            // the same pattern.
            return String.Format("{0}_PageSize", controlID);
        }

        public static string GetTotalRecordsField(string controlID)
        {
            return String.Format("{0}_TotalRecords", controlID);
        }

        public static string GetPageIndexField(string controlID)
        {
            return String.Format("{0}_PageIndex", controlID);
        }
    }
    #endregion
}
