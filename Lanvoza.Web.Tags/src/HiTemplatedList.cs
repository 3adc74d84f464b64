/*
 * A TemplatedList whose TemplateFile is resolved under the current skin path.
 */
using ASPNET.WebControls;
using Lanvoza.SystemServices;
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public class HiTemplatedList : TemplatedList
    {
        private string templateFile;
        public override string TemplateFile
        {
            get
            {
                // A null or empty value gives null. Otherwise the skin path is prefixed, with a
                // slash added when missing, so list.ascx and /list.ascx both give the skin path
                // plus /list.ascx.
                if (!string.IsNullOrEmpty(this.templateFile))
                {
                    if (this.templateFile.StartsWith("/"))
                    {
                        return Globals.GetSkinPath() + this.templateFile;
                    }
                    else
                    {
                        return Globals.GetSkinPath() + "/" + this.templateFile;
                    }
                }
                return null;
            }
            set
            {
                this.templateFile = value;
            }
        }
    }
}
