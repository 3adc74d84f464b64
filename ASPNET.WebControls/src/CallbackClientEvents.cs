/*
 * Adds four client-side handler properties (BeforeCallback, CallbackComplete, CallbackError, Load)
 * to ClientEvents. Each one is read and written through the base GetValue/SetValue, keyed by a
 * string that matches the property name exactly, so renaming a key without updating the other
 * accessor breaks the pairing.
 */
using System.ComponentModel;
using System.Web.UI;
namespace ASPNET.WebControls {
  [TypeConverter(typeof(ClientEventsConverter))]
  public class CallBackClientEvents : ClientEvents
  {
    /// <summary>
    /// Markup persists each handler as a nested inner element, designer edits notify the owning
    /// property, and null counts as the default value.
    /// </summary>
    [NotifyParentProperty(true), PersistenceMode(PersistenceMode.InnerProperty), DefaultValue(null)]
    public ClientEvent BeforeCallback
    {
      get {
        return GetValue("BeforeCallback");
      }
      set {
        SetValue("BeforeCallback", value);
      }
    }
    [NotifyParentProperty(true), PersistenceMode(PersistenceMode.InnerProperty), DefaultValue(null)]
    public ClientEvent CallbackComplete
    {
      get {
        return GetValue("CallbackComplete");
      }
      set {
        SetValue("CallbackComplete", value);
      }
    }
    [NotifyParentProperty(true), PersistenceMode(PersistenceMode.InnerProperty), DefaultValue(null)]
    public ClientEvent CallbackError
    {
      get {
        return GetValue("CallbackError");
      }
      set {
        SetValue("CallbackError", value);
      }
    }
    [NotifyParentProperty(true), PersistenceMode(PersistenceMode.InnerProperty), DefaultValue(null)]
    public ClientEvent Load
    {
      get {
        return GetValue("Load");
      }
      set {
        SetValue("Load", value);
      }
    }
  }
}
