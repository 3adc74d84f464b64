namespace Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Web.Application.StronglyTypedResourceProxyBuilder", "8.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class AgentSearch {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal AgentSearch() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.AgentSearch", global::System.Reflection.Assembly.Load("App_GlobalResources"));
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string IDS_AgentialRankDropDownList_NullToDisplay {
            get {
                return ResourceManager.GetString("IDS_AgentialRankDropDownList_NullToDisplay", resourceCulture);
            }
        }
        
        internal static string IDS_Button_Search {
            get {
                return ResourceManager.GetString("IDS_Button_Search", resourceCulture);
            }
        }
        
        internal static string IDS_FromField_Keywords {
            get {
                return ResourceManager.GetString("IDS_FromField_Keywords", resourceCulture);
            }
        }
        
        internal static string IDS_FromField_lblAgentRank {
            get {
                return ResourceManager.GetString("IDS_FromField_lblAgentRank", resourceCulture);
            }
        }
        
        internal static string IDS_FromField_lblUserState {
            get {
                return ResourceManager.GetString("IDS_FromField_lblUserState", resourceCulture);
            }
        }
        
        internal static string IDS_FromField_litSelectQuery {
            get {
                return ResourceManager.GetString("IDS_FromField_litSelectQuery", resourceCulture);
            }
        }
        
        internal static string IDS_FromField_PageSize {
            get {
                return ResourceManager.GetString("IDS_FromField_PageSize", resourceCulture);
            }
        }
    }
}
