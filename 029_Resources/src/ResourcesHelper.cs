/*
 * Nine internal classes each expose one group of localized strings, read from the
 * App_GlobalResources assembly under a base name of the form Resources. followed by the class
 * name. In every class, the static ResourceManager property builds its manager on first use and
 * caches it in a static field. Every string property then passes its own name as the key to
 * GetString, together with that class's static culture field. The culture field starts null, so
 * lookups follow the calling thread's current UI culture until someone sets Culture. From then on,
 * that class's lookups use the set culture on every thread. The classes share no state, so each
 * one's manager and culture override work on their own.
 */
using System.Text;
using System.Resources;
using System.Globalization;
using System.Web.UI.WebControls;
using System.Web.UI;

namespace Resources

{
    #region HomePage

    /// <summary>
    /// Used only through static members; the empty internal constructor exists but an instance
    /// holds nothing. Keys resolve under Resources.HomePage. So a key such as
    /// IDS_Label_ProductCategories, which MasterPage also defines, is looked up in a separate
    /// resource set and can carry different text there.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Web.Application.StronglyTypedResourceProxyBuilder", "8.0.0.0")]
    internal class HomePage
    {

        /// <summary>
        /// Cached manager shared by every HomePage property. It is null until the ResourceManager
        /// getter first runs, and only that getter assigns it.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// Culture handed to every HomePage lookup. It stays null unless Culture is set, and a null
        /// culture makes GetString use the calling thread's CurrentUICulture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;

        /// <summary>
        /// Creating an instance changes nothing, because all data lives in static fields.
        /// </summary>
        internal HomePage()
        {
        }

        /// <summary>
        ///   The ResourceManager instance being used.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            // Lazy creation: the first read builds the manager and later reads return the cached
            // one. There is no lock, so two threads arriving together may each build a manager.
            // The field then keeps whichever assignment ran last, and both managers use the same
            // base name and assembly.
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    // Assembly.Load by simple name throws if no assembly called
                    // App_GlobalResources can be loaded. That exception surfaces from whichever
                    // string property is read first. The ResourceManager constructor does not open
                    // the resources itself, so a base name with no matching resources only fails
                    // later, inside GetString.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.HomePage", global::System.Reflection.Assembly.Load("App_GlobalResources"));
                    // The manager is built into a local first and stored afterwards, so the field
                    // only ever receives a fully constructed manager.
                    resourceMan = temp;
                }
                // Every later call takes this path without rebuilding, so changes to the resource
                // set need a new application load to be seen through this cached manager.
                return resourceMan;
            }
        }

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            // Returns the stored override, which is null until set. Null here means lookups follow
            // each thread's current UI culture, not that a fixed culture is in force.
            get
            {
                return resourceCulture;
            }
            // Because the field is static, a value set here applies to all HomePage lookups on
            // every thread from then on, not just the caller's request. Assigning null returns to
            // per-thread UI culture.
            set
            {
                // Example: after Culture is set to fr-FR, IDS_Label_Vote returns French text, or
                // its neutral fallback, even for a thread whose UI culture is en-US.
                resourceCulture = value;
            }
        }

        internal static string IDS_Label_CommendProduct
        {
            get
            {
                // Fallback example: with resourceCulture null and a thread UI culture of fr-CA,
                // GetString tries fr-CA, then fr, then the neutral resources. If the key exists in
                // none of them it returns null rather than throwing, so a control bound straight
                // to this shows empty text.
                return ResourceManager.GetString("IDS_Label_CommendProduct", resourceCulture);
            }
        }

        internal static string IDS_Label_Investigate
        {
            get
            {
                return ResourceManager.GetString("IDS_Label_Investigate", resourceCulture);
            }
        }

        internal static string IDS_Label_Link
        {
            get
            {
                return ResourceManager.GetString("IDS_Label_Link", resourceCulture);
            }
        }

        internal static string IDS_Label_NewProduct
        {
            get
            {
                return ResourceManager.GetString("IDS_Label_NewProduct", resourceCulture);
            }
        }

        internal static string IDS_Label_ProductCategories
        {
            get
            {
                // Same key text as MasterPage.IDS_Label_ProductCategories, but resolved through
                // the HomePage manager, so editing one resource file does not change the other.
                return ResourceManager.GetString("IDS_Label_ProductCategories", resourceCulture);
            }
        }

        internal static string IDS_Label_SalesCompositor
        {
            get
            {
                return ResourceManager.GetString("IDS_Label_SalesCompositor", resourceCulture);
            }
        }

        internal static string IDS_Label_ShopAffiche
        {
            get
            {
                return ResourceManager.GetString("IDS_Label_ShopAffiche", resourceCulture);
            }
        }

        internal static string IDS_Label_SpecialOfferProduct
        {
            get
            {
                return ResourceManager.GetString("IDS_Label_SpecialOfferProduct", resourceCulture);
            }
        }

        internal static string IDS_Label_Vote
        {
            get
            {
                return ResourceManager.GetString("IDS_Label_Vote", resourceCulture);
            }
        }

        internal static string IDS_Label_VoteSeach
        {
            get
            {
                // The key passed here must match the resource entry character for character.
                // Renaming the property and key without renaming the entry in the resource file
                // makes this return null.
                return ResourceManager.GetString("IDS_Label_VoteSeach", resourceCulture);
            }
        }
    }
    #endregion

    #region Errors

    /// <summary>
    /// Error texts are kept apart from page labels under the base name Resources.Errors. The class
    /// has its own manager and culture override, so setting HomePage.Culture does not change the
    /// language of these strings.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Web.Application.StronglyTypedResourceProxyBuilder", "8.0.0.0")]
    internal class Errors
    {

        /// <summary>
        /// Manager for Resources.Errors, filled on first read of ResourceManager and reused by
        /// every error-text property below.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// Per-class culture override for error texts; null means each thread's CurrentUICulture
        /// decides.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Errors()
        {
        }

        /// <summary>
        ///   The ResourceManager instance being used.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // The same unsynchronized lazy check as the other classes. A concurrent first read
                // may build two managers, and the field ends up holding one of them.
                if (object.ReferenceEquals(resourceMan, null))
                {
                    // The only place the Errors base name appears. Changing it without moving the
                    // resource entries makes every property here fail inside GetString instead of
                    // returning text.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.Errors", global::System.Reflection.Assembly.Load("App_GlobalResources"));
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                // Null until a caller assigns a culture; callers that need to know the effective
                // culture must fall back to CurrentUICulture themselves when this is null.
                return resourceCulture;
            }
            set
            {
                // Static, so it changes the language of all error texts for every request from
                // this point on.
                resourceCulture = value;
            }
        }

        internal static string IDS_AccessDenied_Error
        {
            get
            {
                // With no culture set, a request thread whose UI culture is de-DE gets the de-DE
                // entry if present, then de, then the neutral entry. If none has this key, the
                // result is null.
                return ResourceManager.GetString("IDS_AccessDenied_Error", resourceCulture);
            }
        }

        internal static string IDS_CreateUser_Error
        {
            get
            {
                return ResourceManager.GetString("IDS_CreateUser_Error", resourceCulture);
            }
        }

        internal static string IDS_DataProvider_Error
        {
            get
            {
                return ResourceManager.GetString("IDS_DataProvider_Error", resourceCulture);
            }
        }

        internal static string IDS_EmailTemplateNotFound_Error
        {
            get
            {
                return ResourceManager.GetString("IDS_EmailTemplateNotFound_Error", resourceCulture);
            }
        }

        internal static string IDS_EmailUnableToSend_Error
        {
            get
            {
                return ResourceManager.GetString("IDS_EmailUnableToSend_Error", resourceCulture);
            }
        }

        internal static string IDS_ImageInvalid_Error
        {
            get
            {
                return ResourceManager.GetString("IDS_ImageInvalid_Error", resourceCulture);
            }
        }

        internal static string IDS_InvalidXML_Error
        {
            get
            {
                return ResourceManager.GetString("IDS_InvalidXML_Error", resourceCulture);
            }
        }

        internal static string IDS_Literal_ErrorMassage
        {
            get
            {
                // Property name and key share the same spelling, so both must change together with
                // the resource entry.
                return ResourceManager.GetString("IDS_Literal_ErrorMassage", resourceCulture);
            }
        }

        internal static string IDS_Literal_IsSend
        {
            get
            {
                return ResourceManager.GetString("IDS_Literal_IsSend", resourceCulture);
            }
        }

        internal static string IDS_RequiredControls_Error
        {
            get
            {
                return ResourceManager.GetString("IDS_RequiredControls_Error", resourceCulture);
            }
        }

        internal static string IDS_ResourceNotFound_Error
        {
            get
            {
                return ResourceManager.GetString("IDS_ResourceNotFound_Error", resourceCulture);
            }
        }

        internal static string IDS_SiteUrlDataProvider_Error
        {
            get
            {
                return ResourceManager.GetString("IDS_SiteUrlDataProvider_Error", resourceCulture);
            }
        }

        internal static string IDS_SkinNotFound_Error
        {
            get
            {
                return ResourceManager.GetString("IDS_SkinNotFound_Error", resourceCulture);
            }
        }

        internal static string IDS_SkinNotSet_Error
        {
            get
            {
                return ResourceManager.GetString("IDS_SkinNotSet_Error", resourceCulture);
            }
        }

        internal static string IDS_UnknownError_Error
        {
            get
            {
                // Read like any other key here. A missing entry yields null, not a generic text,
                // so callers that show it directly get nothing displayed.
                return ResourceManager.GetString("IDS_UnknownError_Error", resourceCulture);
            }
        }

        internal static string IDS_UnRegisteredSite_Error
        {
            get
            {
                return ResourceManager.GetString("IDS_UnRegisteredSite_Error", resourceCulture);
            }
        }

        internal static string IDS_UserAccountInvalid_Error
        {
            get
            {
                return ResourceManager.GetString("IDS_UserAccountInvalid_Error", resourceCulture);
            }
        }

        internal static string IDS_UserLoginDisabled_Error
        {
            get
            {
                // Last property of Errors; like the rest, it reads the cached manager and the
                // class's own culture field on every call, with no caching of the string itself
                // here.
                return ResourceManager.GetString("IDS_UserLoginDisabled_Error", resourceCulture);
            }
        }
    }
    #endregion

    #region IntroducedToFriend

    /// <summary>
    /// Strings for one page's form and e-mail, looked up under Resources.IntroducedToFriend with
    /// their own manager and culture override. IDS_PageTitle here is independent of the keys with
    /// the same name in GroupPurchase, PackageSales and PanicBuying.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Web.Application.StronglyTypedResourceProxyBuilder", "8.0.0.0")]
    internal class IntroducedToFriend
    {

        /// <summary>
        /// Manager for the IntroducedToFriend resources; null until the first property read.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// Culture override for this page's strings only; null means the thread's UI culture is
        /// used.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal IntroducedToFriend()
        {
        }

        /// <summary>
        ///   The ResourceManager instance being used.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // First read creates the manager; without the null check every property read would
                // construct a new ResourceManager.
                if (object.ReferenceEquals(resourceMan, null))
                {
                    // Loads from the same App_GlobalResources assembly as the other classes; only
                    // the base name differs.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.IntroducedToFriend", global::System.Reflection.Assembly.Load("App_GlobalResources"));
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            // Assigning a culture here is global for this class and persists until reassigned, so
            // a per-request language choice made by setting it can leak into other concurrent
            // requests.
            set
            {
                resourceCulture = value;
            }
        }

        internal static string IDS_Button_OK
        {
            get
            {
                // Fetched fresh on every read, so a caller that reads it twice after Culture
                // changes can get two different languages.
                return ResourceManager.GetString("IDS_Button_OK", resourceCulture);
            }
        }

        internal static string IDS_DataField_EmailMessage
        {
            get
            {
                return ResourceManager.GetString("IDS_DataField_EmailMessage", resourceCulture);
            }
        }

        internal static string IDS_DataField_FriendEmail
        {
            get
            {
                return ResourceManager.GetString("IDS_DataField_FriendEmail", resourceCulture);
            }
        }

        internal static string IDS_DataField_FriendName
        {
            get
            {
                return ResourceManager.GetString("IDS_DataField_FriendName", resourceCulture);
            }
        }

        internal static string IDS_DataField_MainUrl
        {
            get
            {
                return ResourceManager.GetString("IDS_DataField_MainUrl", resourceCulture);
            }
        }

        internal static string IDS_DataField_Message
        {
            get
            {
                return ResourceManager.GetString("IDS_DataField_Message", resourceCulture);
            }
        }

        internal static string IDS_DataField_ProductName
        {
            get
            {
                return ResourceManager.GetString("IDS_DataField_ProductName", resourceCulture);
            }
        }

        /// <summary>
        /// A separate key from IDS_DataField_ProductName. Each is looked up on its own, so a
        /// culture missing only one of them falls back for that one alone.
        /// </summary>
        internal static string IDS_DataField_ProductName2
        {
            get
            {
                return ResourceManager.GetString("IDS_DataField_ProductName2", resourceCulture);
            }
        }

        internal static string IDS_DataField_Url
        {
            get
            {
                return ResourceManager.GetString("IDS_DataField_Url", resourceCulture);
            }
        }

        internal static string IDS_DataField_UserEmail
        {
            get
            {
                return ResourceManager.GetString("IDS_DataField_UserEmail", resourceCulture);
            }
        }

        internal static string IDS_DataField_UserName
        {
            get
            {
                return ResourceManager.GetString("IDS_DataField_UserName", resourceCulture);
            }
        }

        /// <summary>
        /// Returned exactly as stored; no formatting or substitution happens here, so any
        /// placeholders in the text are left for the caller to fill.
        /// </summary>
        internal static string IDS_Email_Body
        {
            get
            {
                return ResourceManager.GetString("IDS_Email_Body", resourceCulture);
            }
        }

        /// <summary>
        /// Like the body, the subject comes straight from GetString. It is null if the key is
        /// absent from every culture in the fallback chain.
        /// </summary>
        internal static string IDS_Email_Subject
        {
            get
            {
                return ResourceManager.GetString("IDS_Email_Subject", resourceCulture);
            }
        }

        internal static string IDS_EmailSend_Success
        {
            get
            {
                return ResourceManager.GetString("IDS_EmailSend_Success", resourceCulture);
            }
        }

        internal static string IDS_ErrorMessage_FriendEmailError
        {
            get
            {
                return ResourceManager.GetString("IDS_ErrorMessage_FriendEmailError", resourceCulture);
            }
        }

        internal static string IDS_ErrorMessage_FriendEmailNull
        {
            get
            {
                // Read only when asked; nothing here checks that the entry exists, so the first
                // sign of a missing translation is a null at the call site.
                return ResourceManager.GetString("IDS_ErrorMessage_FriendEmailNull", resourceCulture);
            }
        }

        internal static string IDS_ErrorMessage_FriendNameNull
        {
            get
            {
                return ResourceManager.GetString("IDS_ErrorMessage_FriendNameNull", resourceCulture);
            }
        }

        internal static string IDS_ErrorMessage_UserEmailError
        {
            get
            {
                return ResourceManager.GetString("IDS_ErrorMessage_UserEmailError", resourceCulture);
            }
        }

        internal static string IDS_ErrorMessage_UserEmailNull
        {
            get
            {
                return ResourceManager.GetString("IDS_ErrorMessage_UserEmailNull", resourceCulture);
            }
        }

        internal static string IDS_ErrorMessage_UserNameNull
        {
            get
            {
                return ResourceManager.GetString("IDS_ErrorMessage_UserNameNull", resourceCulture);
            }
        }

        internal static string IDS_Label_IntroducedToFriend
        {
            get
            {
                return ResourceManager.GetString("IDS_Label_IntroducedToFriend", resourceCulture);
            }
        }

        internal static string IDS_PageTitle
        {
            get
            {
                // IDS_PageTitle resolved under Resources.IntroducedToFriend, so it returns this
                // page's title and not the one from GroupPurchase, PackageSales or PanicBuying.
                return ResourceManager.GetString("IDS_PageTitle", resourceCulture);
            }
        }
    }
    #endregion

    #region Login

    /// <summary>
    /// Login page strings under Resources.Login, kept in a class with its own cached manager and
    /// culture.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Web.Application.StronglyTypedResourceProxyBuilder", "8.0.0.0")]
    internal class Login
    {

        /// <summary>
        /// Cached Login manager; set once by the ResourceManager getter.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// Language override for Login strings; null defers to each thread's current UI culture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Login()
        {
        }

        /// <summary>
        ///   The ResourceManager instance being used.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // Unsynchronized lazy creation; any extra manager from a race is just discarded
                // when the field is overwritten.
                if (object.ReferenceEquals(resourceMan, null))
                {
                    // Fails with a load exception on first use if App_GlobalResources cannot be
                    // found, the same as every other class in this namespace.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.Login", global::System.Reflection.Assembly.Load("App_GlobalResources"));
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                // Static assignment: all later Login lookups on every thread use this culture
                // until it is set again.
                resourceCulture = value;
            }
        }

        internal static string IDS_Button_Login
        {
            get
            {
                return ResourceManager.GetString("IDS_Button_Login", resourceCulture);
            }
        }

        /// <summary>
        /// ResourceManager matches keys case-sensitively unless IgnoreCase is set, and nothing here
        /// sets it. So this key must keep its lowercase spelling to find the entry.
        /// </summary>
        internal static string IDS_DataField_login
        {
            get
            {
                return ResourceManager.GetString("IDS_DataField_login", resourceCulture);
            }
        }

        internal static string IDS_DataField_Number
        {
            get
            {
                return ResourceManager.GetString("IDS_DataField_Number", resourceCulture);
            }
        }

        internal static string IDS_DataField_PassWord
        {
            get
            {
                return ResourceManager.GetString("IDS_DataField_PassWord", resourceCulture);
            }
        }

        /// <summary>
        /// Same key text as IntroducedToFriend.IDS_DataField_UserName, but resolved under
        /// Resources.Login, so the two entries can differ.
        /// </summary>
        internal static string IDS_DataField_UserName
        {
            get
            {
                return ResourceManager.GetString("IDS_DataField_UserName", resourceCulture);
            }
        }

        internal static string IDS_ErrorMessage_AccountBanned
        {
            get
            {
                return ResourceManager.GetString("IDS_ErrorMessage_AccountBanned", resourceCulture);
            }
        }

        internal static string IDS_ErrorMessage_AccountDisapproved
        {
            get
            {
                return ResourceManager.GetString("IDS_ErrorMessage_AccountDisapproved", resourceCulture);
            }
        }

        internal static string IDS_ErrorMessage_AccountPending
        {
            get
            {
                return ResourceManager.GetString("IDS_ErrorMessage_AccountPending", resourceCulture);
            }
        }

        internal static string IDS_ErrorMessage_InvalidCredentials
        {
            get
            {
                return ResourceManager.GetString("IDS_ErrorMessage_InvalidCredentials", resourceCulture);
            }
        }

        internal static string IDS_ErrorMessage_Login_Error
        {
            get
            {
                return ResourceManager.GetString("IDS_ErrorMessage_Login_Error", resourceCulture);
            }
        }

        internal static string IDS_ErrorMessage_Number
        {
            get
            {
                return ResourceManager.GetString("IDS_ErrorMessage_Number", resourceCulture);
            }
        }

        internal static string IDS_ErrorMessage_pwdNull
        {
            get
            {
                return ResourceManager.GetString("IDS_ErrorMessage_pwdNull", resourceCulture);
            }
        }

        internal static string IDS_ErrorMessage_UserNameNull
        {
            get
            {
                // Also present as a key in IntroducedToFriend. Each lookup goes through its own
                // class's manager, so changing one entry leaves the other as it was.
                return ResourceManager.GetString("IDS_ErrorMessage_UserNameNull", resourceCulture);
            }
        }

        internal static string IDS_Label_FindPass
        {
            get
            {
                return ResourceManager.GetString("IDS_Label_FindPass", resourceCulture);
            }
        }

        internal static string IDS_Label_LoginInfo
        {
            get
            {
                return ResourceManager.GetString("IDS_Label_LoginInfo", resourceCulture);
            }
        }

        internal static string IDS_Label_RegisterUser
        {
            get
            {
                return ResourceManager.GetString("IDS_Label_RegisterUser", resourceCulture);
            }
        }

        internal static string IDS_Login_Error
        {
            get
            {
                return ResourceManager.GetString("IDS_Login_Error", resourceCulture);
            }
        }

        internal static string IDS_Login_Title
        {
            get
            {
                // Reads through the Login manager with the Login culture field. Setting
                // IntroducedToFriend.Culture or any other class's culture has no effect on it.
                return ResourceManager.GetString("IDS_Login_Title", resourceCulture);
            }
        }
    }
    #endregion

    #region MasterPage

    /// <summary>
    /// Strings for the shared page layout, under Resources.MasterPage, with a manager and culture
    /// separate from the page-specific classes.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Web.Application.StronglyTypedResourceProxyBuilder", "8.0.0.0")]
    internal class MasterPage
    {

        /// <summary>
        /// Manager for MasterPage strings, shared by all its properties once built.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// Culture override for layout strings; left null, lookups use the requesting thread's UI
        /// culture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal MasterPage()
        {
        }

        /// <summary>
        ///   The ResourceManager instance being used.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // Checked on every property read, so after the first call the cost is one
                // reference comparison before GetString.
                if (object.ReferenceEquals(resourceMan, null))
                {
                    // Resources are located by base name Resources.MasterPage inside
                    // App_GlobalResources. Culture-specific entries are found in satellite
                    // resources through the usual parent-culture fallback.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.MasterPage", global::System.Reflection.Assembly.Load("App_GlobalResources"));
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                // Applies to every thread once set, so it changes layout text for all users, not
                // only the current request.
                resourceCulture = value;
            }
        }

        internal static string IDS_Label_BoundTimes
        {
            get
            {
                return ResourceManager.GetString("IDS_Label_BoundTimes", resourceCulture);
            }
        }

        internal static string IDS_Label_Brand
        {
            get
            {
                return ResourceManager.GetString("IDS_Label_Brand", resourceCulture);
            }
        }

        internal static string IDS_Label_Default
        {
            get
            {
                return ResourceManager.GetString("IDS_Label_Default", resourceCulture);
            }
        }

        internal static string IDS_Label_GroupBuy
        {
            get
            {
                return ResourceManager.GetString("IDS_Label_GroupBuy", resourceCulture);
            }
        }

        internal static string IDS_Label_Help
        {
            get
            {
                return ResourceManager.GetString("IDS_Label_Help", resourceCulture);
            }
        }

        internal static string IDS_Label_Login
        {
            get
            {
                return ResourceManager.GetString("IDS_Label_Login", resourceCulture);
            }
        }

        internal static string IDS_Label_LoginOut
        {
            get
            {
                return ResourceManager.GetString("IDS_Label_LoginOut", resourceCulture);
            }
        }

        internal static string IDS_Label_LoginTags
        {
            get
            {
                return ResourceManager.GetString("IDS_Label_LoginTags", resourceCulture);
            }
        }

        internal static string IDS_Label_MyAccount
        {
            get
            {
                return ResourceManager.GetString("IDS_Label_MyAccount", resourceCulture);
            }
        }

        internal static string IDS_Label_OrderStatus
        {
            get
            {
                return ResourceManager.GetString("IDS_Label_OrderStatus", resourceCulture);
            }
        }

        internal static string IDS_Label_PackageList
        {
            get
            {
                return ResourceManager.GetString("IDS_Label_PackageList", resourceCulture);
            }
        }

        internal static string IDS_Label_ProductCategories
        {
            get
            {
                // Same key as HomePage.IDS_Label_ProductCategories but a different resource set,
                // so the layout and the home page can show different text for it.
                return ResourceManager.GetString("IDS_Label_ProductCategories", resourceCulture);
            }
        }

        internal static string IDS_Label_Register
        {
            get
            {
                return ResourceManager.GetString("IDS_Label_Register", resourceCulture);
            }
        }

        internal static string IDS_Label_ShoppingCard
        {
            get
            {
                return ResourceManager.GetString("IDS_Label_ShoppingCard", resourceCulture);
            }
        }

        internal static string IDS_Label_UserAdvice
        {
            get
            {
                return ResourceManager.GetString("IDS_Label_UserAdvice", resourceCulture);
            }
        }

        internal static string IDS_Literal_MyGroupPurchase
        {
            get
            {
                return ResourceManager.GetString("IDS_Literal_MyGroupPurchase", resourceCulture);
            }
        }

        internal static string IDS_Message_MaxVote
        {
            get
            {
                // Returned as stored; if the text holds a format placeholder, the caller must fill
                // it. GetString does no formatting.
                return ResourceManager.GetString("IDS_Message_MaxVote", resourceCulture);
            }
        }
    }
    #endregion

    #region ProductBrowseResources

    /// <summary>
    /// Holds just two strings under Resources.ProductBrowseResources, following the same lazy
    /// manager and static culture pattern as the other classes.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Web.Application.StronglyTypedResourceProxyBuilder", "9.0.0.0")]
    internal class ProductBrowseResources
    {
        /// <summary>
        /// Manager for Resources.ProductBrowseResources; null until the first of its two string
        /// properties is read.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// Culture override for these two strings; null means the thread's UI culture applies.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal ProductBrowseResources()
        {
        }

        /// <summary>
        ///   The ResourceManager instance being used.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    // Base name includes the full class name, so the resource file must be named
                    // ProductBrowseResources for lookups to find any entry.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.ProductBrowseResources", global::System.Reflection.Assembly.Load("App_GlobalResources"));
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                // Static, so after this assignment both strings come back in the given culture on
                // every thread.
                resourceCulture = value;
            }
        }

        internal static string IDS_Label_About
        {
            get
            {
                // Null culture example: a thread with UI culture es-MX is served the es-MX entry,
                // then es, then neutral. If all lack the key, the result is null.
                return ResourceManager.GetString("IDS_Label_About", resourceCulture);
            }
        }

        internal static string IDS_Label_More
        {
            get
            {
                // The last lookup in this class; it depends on the same cached manager as
                // IDS_Label_About.
                return ResourceManager.GetString("IDS_Label_More", resourceCulture);
            }
        }
    }
    #endregion

    #region GroupPurchase

    /// <summary>
    /// Strings for the group purchase listing under Resources.GroupPurchase. Keys such as
    /// IDS_Literal_AddInCart or IDS_Literal_Sum also exist in PackageSales and PanicBuying but
    /// resolve independently here.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Web.Application.StronglyTypedResourceProxyBuilder", "8.0.0.0")]
    internal class GroupPurchase
    {

        /// <summary>
        /// Manager for GroupPurchase strings, assigned once on first access.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// Per-class culture; it does not follow a culture set on PackageSales or PanicBuying.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal GroupPurchase()
        {
        }

        /// <summary>
        ///   The ResourceManager instance being used.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // Same lazy null check; concurrent first reads can each build a manager before one
                // is kept.
                if (object.ReferenceEquals(resourceMan, null))
                {
                    // Base name Resources.GroupPurchase; a misplaced resource file shows up as a
                    // failure inside GetString on the first property read.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.GroupPurchase", global::System.Reflection.Assembly.Load("App_GlobalResources"));
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                // Setting this changes the language for every thread's group purchase lookups, and
                // persists until reassigned.
                resourceCulture = value;
            }
        }

        internal static string IDS_Literal_AddInCart
        {
            get
            {
                // Identical key text is also read by PackageSales and PanicBuying. Because each
                // goes through its own manager, the three entries are maintained in three separate
                // resource files.
                return ResourceManager.GetString("IDS_Literal_AddInCart", resourceCulture);
            }
        }

        internal static string IDS_Literal_ClosingTime
        {
            get
            {
                return ResourceManager.GetString("IDS_Literal_ClosingTime", resourceCulture);
            }
        }

        internal static string IDS_Literal_GroupPrice
        {
            get
            {
                return ResourceManager.GetString("IDS_Literal_GroupPrice", resourceCulture);
            }
        }

        internal static string IDS_Literal_LeaveTime
        {
            get
            {
                return ResourceManager.GetString("IDS_Literal_LeaveTime", resourceCulture);
            }
        }

        internal static string IDS_Literal_Order
        {
            get
            {
                return ResourceManager.GetString("IDS_Literal_Order", resourceCulture);
            }
        }

        internal static string IDS_Literal_Page
        {
            get
            {
                return ResourceManager.GetString("IDS_Literal_Page", resourceCulture);
            }
        }

        internal static string IDS_Literal_PageProduct
        {
            get
            {
                return ResourceManager.GetString("IDS_Literal_PageProduct", resourceCulture);
            }
        }

        internal static string IDS_Literal_Purchase
        {
            get
            {
                return ResourceManager.GetString("IDS_Literal_Purchase", resourceCulture);
            }
        }

        /// <summary>
        /// Read as plain text like every other entry; whatever it holds is passed through unchanged
        /// for the caller to use.
        /// </summary>
        internal static string IDS_Literal_RateImg
        {
            get
            {
                return ResourceManager.GetString("IDS_Literal_RateImg", resourceCulture);
            }
        }

        internal static string IDS_Literal_SitePrice
        {
            get
            {
                return ResourceManager.GetString("IDS_Literal_SitePrice", resourceCulture);
            }
        }

        internal static string IDS_Literal_Sum
        {
            get
            {
                return ResourceManager.GetString("IDS_Literal_Sum", resourceCulture);
            }
        }

        internal static string IDS_litGroupPurchase
        {
            get
            {
                return ResourceManager.GetString("IDS_litGroupPurchase", resourceCulture);
            }
        }

        internal static string IDS_litHotSale
        {
            get
            {
                return ResourceManager.GetString("IDS_litHotSale", resourceCulture);
            }
        }

        internal static string IDS_PageTitle
        {
            get
            {
                // Title for this listing; shares its key name with IntroducedToFriend,
                // PackageSales and PanicBuying but not their values.
                return ResourceManager.GetString("IDS_PageTitle", resourceCulture);
            }
        }

        internal static string IDS_PBProduct
        {
            get
            {
                return ResourceManager.GetString("IDS_PBProduct", resourceCulture);
            }
        }
    }
    #endregion

    #region PackageSales

    /// <summary>
    /// Strings for the package sales listing under Resources.PackageSales, with the same lazy
    /// manager and static culture as the other classes.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Web.Application.StronglyTypedResourceProxyBuilder", "8.0.0.0")]
    internal class PackageSales
    {

        /// <summary>
        /// Manager for PackageSales strings; created the first time any property here is read.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// Culture override for PackageSales; null leaves each thread's UI culture in charge.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal PackageSales()
        {
        }

        /// <summary>
        ///   The ResourceManager instance being used.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // The first caller builds the manager and later callers reuse it; there is no
                // locking around the check and store.
                if (object.ReferenceEquals(resourceMan, null))
                {
                    // Loads App_GlobalResources again by name. Assembly.Load returns the already
                    // loaded assembly when one with that identity is present.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.PackageSales", global::System.Reflection.Assembly.Load("App_GlobalResources"));
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                // Static assignment, so it affects all PackageSales lookups everywhere from now
                // on; null restores per-thread culture.
                resourceCulture = value;
            }
        }

        internal static string IDS_Label_SalePrice
        {
            get
            {
                return ResourceManager.GetString("IDS_Label_SalePrice", resourceCulture);
            }
        }

        internal static string IDS_Literal_AddInCart
        {
            get
            {
                // Same key as in GroupPurchase and PanicBuying, looked up only in the PackageSales
                // resources.
                return ResourceManager.GetString("IDS_Literal_AddInCart", resourceCulture);
            }
        }

        internal static string IDS_Literal_PackagePrice
        {
            get
            {
                return ResourceManager.GetString("IDS_Literal_PackagePrice", resourceCulture);
            }
        }

        internal static string IDS_Literal_PackageProducts
        {
            get
            {
                return ResourceManager.GetString("IDS_Literal_PackageProducts", resourceCulture);
            }
        }

        internal static string IDS_Literal_Page
        {
            get
            {
                return ResourceManager.GetString("IDS_Literal_Page", resourceCulture);
            }
        }

        internal static string IDS_Literal_PageProduct
        {
            get
            {
                return ResourceManager.GetString("IDS_Literal_PageProduct", resourceCulture);
            }
        }

        internal static string IDS_Literal_Purchase
        {
            get
            {
                return ResourceManager.GetString("IDS_Literal_Purchase", resourceCulture);
            }
        }

        internal static string IDS_Literal_RateImg
        {
            get
            {
                return ResourceManager.GetString("IDS_Literal_RateImg", resourceCulture);
            }
        }

        internal static string IDS_Literal_SaveMoney
        {
            get
            {
                // Also a key in PanicBuying, resolved separately there; an entry missing here
                // returns null even if the PanicBuying one exists.
                return ResourceManager.GetString("IDS_Literal_SaveMoney", resourceCulture);
            }
        }

        internal static string IDS_Literal_SitePrice
        {
            get
            {
                return ResourceManager.GetString("IDS_Literal_SitePrice", resourceCulture);
            }
        }

        internal static string IDS_Literal_Sum
        {
            get
            {
                return ResourceManager.GetString("IDS_Literal_Sum", resourceCulture);
            }
        }

        internal static string IDS_litHotSale
        {
            get
            {
                return ResourceManager.GetString("IDS_litHotSale", resourceCulture);
            }
        }

        internal static string IDS_litPackageSales
        {
            get
            {
                return ResourceManager.GetString("IDS_litPackageSales", resourceCulture);
            }
        }

        internal static string IDS_PageTitle
        {
            get
            {
                // Page title from the PackageSales resource set.
                return ResourceManager.GetString("IDS_PageTitle", resourceCulture);
            }
        }

        internal static string IDS_PBProduct
        {
            get
            {
                return ResourceManager.GetString("IDS_PBProduct", resourceCulture);
            }
        }
    }
    #endregion

    #region PanicBuying

    /// <summary>
    /// Strings for the panic buying listing under Resources.PanicBuying, following the same
    /// pattern. They are separate from the GroupPurchase and PackageSales keys that share their
    /// names.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Web.Application.StronglyTypedResourceProxyBuilder", "8.0.0.0")]
    internal class PanicBuying
    {

        /// <summary>
        /// Manager for PanicBuying strings; null until first used.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// Culture override for PanicBuying only; null defers to the thread's UI culture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal PanicBuying()
        {
        }

        /// <summary>
        ///   The ResourceManager instance being used.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // Once the field is set, this branch is skipped for the life of the application
                // domain.
                if (object.ReferenceEquals(resourceMan, null))
                {
                    // Base name Resources.PanicBuying inside App_GlobalResources; every property
                    // below depends on this manager.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.PanicBuying", global::System.Reflection.Assembly.Load("App_GlobalResources"));
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                // Applies to all threads once assigned, since the field is static and shared by
                // every request.
                resourceCulture = value;
            }
        }

        internal static string IDS_Literal_AddInCart
        {
            get
            {
                return ResourceManager.GetString("IDS_Literal_AddInCart", resourceCulture);
            }
        }

        internal static string IDS_Literal_LeaveTime
        {
            get
            {
                // IDS_Literal_LeaveTime and the next key, IDS_Literal_LeftTime, are two distinct
                // keys; each must exist in the resources on its own or it comes back null.
                return ResourceManager.GetString("IDS_Literal_LeaveTime", resourceCulture);
            }
        }

        internal static string IDS_Literal_LeftTime
        {
            get
            {
                // Looked up independently of IDS_Literal_LeaveTime, with its own fallback through
                // parent cultures.
                return ResourceManager.GetString("IDS_Literal_LeftTime", resourceCulture);
            }
        }

        internal static string IDS_Literal_Page
        {
            get
            {
                return ResourceManager.GetString("IDS_Literal_Page", resourceCulture);
            }
        }

        internal static string IDS_Literal_PageProduct
        {
            get
            {
                return ResourceManager.GetString("IDS_Literal_PageProduct", resourceCulture);
            }
        }

        internal static string IDS_Literal_PanicPrice
        {
            get
            {
                return ResourceManager.GetString("IDS_Literal_PanicPrice", resourceCulture);
            }
        }

        internal static string IDS_Literal_Purchase
        {
            get
            {
                return ResourceManager.GetString("IDS_Literal_Purchase", resourceCulture);
            }
        }

        internal static string IDS_Literal_RateImg
        {
            get
            {
                return ResourceManager.GetString("IDS_Literal_RateImg", resourceCulture);
            }
        }

        internal static string IDS_Literal_SaveMoney
        {
            get
            {
                return ResourceManager.GetString("IDS_Literal_SaveMoney", resourceCulture);
            }
        }

        internal static string IDS_Literal_SitePrice
        {
            get
            {
                return ResourceManager.GetString("IDS_Literal_SitePrice", resourceCulture);
            }
        }

        internal static string IDS_Literal_Sum
        {
            get
            {
                return ResourceManager.GetString("IDS_Literal_Sum", resourceCulture);
            }
        }

        internal static string IDS_litHotSale
        {
            get
            {
                return ResourceManager.GetString("IDS_litHotSale", resourceCulture);
            }
        }

        internal static string IDS_litPanicBuying
        {
            get
            {
                // Key that exists only in this class; no other class here reads it.
                return ResourceManager.GetString("IDS_litPanicBuying", resourceCulture);
            }
        }

        internal static string IDS_PageTitle
        {
            get
            {
                return ResourceManager.GetString("IDS_PageTitle", resourceCulture);
            }
        }

        internal static string IDS_PBProduct
        {
            get
            {
                // Last lookup in the namespace. Like every property above, it goes through this
                // class's cached manager and culture field and returns null if no culture in the
                // fallback chain has the key.
                return ResourceManager.GetString("IDS_PBProduct", resourceCulture);
            }
        }
    }
    #endregion
}
