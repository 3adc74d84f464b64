/*
 * Control whose FindControl searches only its direct children, not descendants.
 */
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ASPNET.WebControls
{
  [ToolboxItem(false)]
  public class DialogContent : Control
  {
    public override Control FindControl(string id)
    {
      foreach(Control c in Controls)
      {
        // Case-sensitive comparison: the first matching child wins, and null matches null.
        if (string.Compare(c.ID, id) == 0)
        {
          return c;
        }
      }
      return null;
    }
  }
}
