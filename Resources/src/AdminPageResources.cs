/*
 * Provides read-only access to localized strings for several admin pages, with one static class
 * per page. Each class creates a ResourceManager the first time it is needed, bound to its own
 * embedded resource base name in the declaring assembly. Each class also holds an optional culture
 * override in a static field and exposes one string property per resource key. Each property reads
 * ResourceManager, which builds the manager on first use, and then calls GetString with a fixed
 * key and the stored culture. The classes share no state, so setting Culture on one leaves lookups
 * in the others unchanged.
 */
namespace Resources 
{
    /// <summary>
    /// DebuggerNonUserCode makes a debugger with Just My Code enabled step over these members.
    /// Breakpoints placed inside the getters may therefore be skipped unless that option is turned
    /// off.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    public class IntegrationDZSetting {
        /// <summary>
        /// Stays null until ResourceManager is first read, then holds the one cached manager for
        /// the life of the application domain. It is static, so every caller of this class shares
        /// it.
        /// </summary>
        private static System.Resources.ResourceManager resourceMan; 
        
        /// <summary>
        /// Defaults to null. GetString treats a null culture as the calling thread's
        /// CurrentUICulture, so each thread gets strings in its own UI language until Culture is
        /// set.
        /// </summary>
        private static System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        /// The constructor is internal and empty, and every other member is static. No instance is
        /// ever needed, and code in other assemblies cannot create one.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal IntegrationDZSetting() {
        }
        
        /// <summary>
        ///   返回此类使用的缓存的 ResourceManager 实例。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Resources.ResourceManager ResourceManager {
            // This getter is the only place the manager is created. Every string property below
            // goes through it, so the first string read triggers creation even if Culture was set
            // earlier.
            get {
                // The check and the assignment are not synchronized. Two threads reading on first
                // use may each build a manager. The later assignment is the one kept, and both are
                // built from the same base name and assembly.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must equal the embedded resource name without its ".resources"
                    // suffix in the assembly that defines this type. Specific cultures are looked
                    // up in satellite assemblies under the same name. If even the neutral set is
                    // absent, GetString throws MissingManifestResourceException instead of
                    // returning null.
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("Resources.IntegrationDZSetting", typeof(IntegrationDZSetting).Assembly);
                    // The local is assigned to the field only after construction completes, so a
                    // reader never sees a partly built manager through this field.
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   使用此强类型资源类，为所有资源查找
        ///   重写当前线程的 CurrentUICulture 属性。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Globalization.CultureInfo Culture {
            get {
                // Returns null until a caller sets a value, which means lookups are currently
                // following each thread's CurrentUICulture.
                return resourceCulture;
            }
            set {
                // The field is static, so the new value applies to every thread reading this class
                // from now on, not only the caller. Setting null restores per-thread
                // CurrentUICulture behaviour.
                resourceCulture = value;
            }
        }
        
        /// <summary>
        /// Every string property follows this pattern: the literal key, not the property name,
        /// picks the entry, and matching is case-sensitive by default. A key absent from every
        /// culture's set yields null rather than an exception. For example, with Culture null and a
        /// thread UI culture of fr-CA, lookup tries fr-CA, then fr, then the neutral resources.
        /// </summary>
        public static string IDM_CookieDomain {
            get {
                return ResourceManager.GetString("IDM_CookieDomain", resourceCulture);
            }
        }
        
        public static string IDM_DataSource {
            get {
                return ResourceManager.GetString("IDM_DataSource", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads the entry stored under IDM_Default. Any placeholder or formatting in the text is
        /// applied by callers, not here.
        /// </summary>
        public static string IDM_Default {
            get {
                return ResourceManager.GetString("IDM_Default", resourceCulture);
            }
        }
        
        public static string IDM_ForumName {
            get {
                return ResourceManager.GetString("IDM_ForumName", resourceCulture);
            }
        }
        
        public static string IDM_ForumURL {
            get {
                return ResourceManager.GetString("IDM_ForumURL", resourceCulture);
            }
        }
        
        /// <summary>
        /// The help texts are ten separate keys, IDM_help01 to IDM_help10, with no indexer or loop
        /// over them. Adding another one needs both a new property here and a matching resource
        /// entry.
        /// </summary>
        public static string IDM_help01 {
            get {
                return ResourceManager.GetString("IDM_help01", resourceCulture);
            }
        }
        
        public static string IDM_help02 {
            get {
                return ResourceManager.GetString("IDM_help02", resourceCulture);
            }
        }
        
        public static string IDM_help03 {
            get {
                return ResourceManager.GetString("IDM_help03", resourceCulture);
            }
        }
        
        public static string IDM_help04 {
            get {
                return ResourceManager.GetString("IDM_help04", resourceCulture);
            }
        }
        
        public static string IDM_help05 {
            get {
                return ResourceManager.GetString("IDM_help05", resourceCulture);
            }
        }
        
        public static string IDM_help06 {
            get {
                return ResourceManager.GetString("IDM_help06", resourceCulture);
            }
        }
        
        public static string IDM_help07 {
            get {
                return ResourceManager.GetString("IDM_help07", resourceCulture);
            }
        }
        
        public static string IDM_help08 {
            get {
                return ResourceManager.GetString("IDM_help08", resourceCulture);
            }
        }
        
        public static string IDM_help09 {
            get {
                return ResourceManager.GetString("IDM_help09", resourceCulture);
            }
        }
        
        public static string IDM_help10 {
            get {
                return ResourceManager.GetString("IDM_help10", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key repeats its prefix as "IDM_IDM_Compatible". The resource entry must use exactly
        /// that name, or this property returns null.
        /// </summary>
        public static string IDM_IDM_Compatible {
            get {
                return ResourceManager.GetString("IDM_IDM_Compatible", resourceCulture);
            }
        }
        
        public static string IDM_InitialCatalog {
            get {
                return ResourceManager.GetString("IDM_InitialCatalog", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads the entry stored under IDM_Password through the same culture-aware lookup as the
        /// other properties.
        /// </summary>
        public static string IDM_Password {
            get {
                return ResourceManager.GetString("IDM_Password", resourceCulture);
            }
        }
        
        public static string IDM_Passwordkey {
            get {
                return ResourceManager.GetString("IDM_Passwordkey", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads the entry stored under IDM_Tableprefix. The key's casing must match the resource
        /// entry exactly.
        /// </summary>
        public static string IDM_Tableprefix {
            get {
                return ResourceManager.GetString("IDM_Tableprefix", resourceCulture);
            }
        }
        
        public static string IDM_UserID {
            get {
                return ResourceManager.GetString("IDM_UserID", resourceCulture);
            }
        }
        
        /// <summary>
        /// The IDS_ keys in this class sit in the same resource set as the IDM_ keys above. The
        /// prefix is only part of the name and has no effect on lookup.
        /// </summary>
        public static string IDS_ErrorMessage_Error {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_Error", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_NoCheck {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_NoCheck", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads the entry stored under IDS_IntegrationForumIsOff from this class's resource set.
        /// </summary>
        public static string IDS_IntegrationForumIsOff {
            get {
                return ResourceManager.GetString("IDS_IntegrationForumIsOff", resourceCulture);
            }
        }
        
        public static string IDS_IntegrationForumSetting {
            get {
                return ResourceManager.GetString("IDS_IntegrationForumSetting", resourceCulture);
            }
        }
        
        public static string IDS_IntegrationForumTitle {
            get {
                return ResourceManager.GetString("IDS_IntegrationForumTitle", resourceCulture);
            }
        }
        
        public static string IDS_ManageIntegrationForum {
            get {
                return ResourceManager.GetString("IDS_ManageIntegrationForum", resourceCulture);
            }
        }
        
        public static string IDS_ManageIntegrationPageDesc {
            get {
                return ResourceManager.GetString("IDS_ManageIntegrationPageDesc", resourceCulture);
            }
        }
        
        public static string IDS_Message_Success {
            get {
                return ResourceManager.GetString("IDS_Message_Success", resourceCulture);
            }
        }
        
        /// <summary>
        /// IDS_PageDesc and IDS_PageTitle recur in every class of this namespace. Each resolves
        /// against its own base name, so the same key can hold different text for each page.
        /// </summary>
        public static string IDS_PageDesc {
            get {
                return ResourceManager.GetString("IDS_PageDesc", resourceCulture);
            }
        }
        
        public static string IDS_PageTitle {
            get {
                return ResourceManager.GetString("IDS_PageTitle", resourceCulture);
            }
        }
    }
}


namespace Resources
{
    /// <summary>
    /// This class and the ones after it qualify framework types with global::. Inside namespace
    /// Resources, an unqualified System would resolve to Resources.System first if such a namespace
    /// or type existed. The global:: prefix rules that out.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    public class AddAgent {
        /// <summary>
        /// Cached manager for the "Resources.AddAgent" set. It is separate from the field of the
        /// same name in every other class here.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Culture override for this class only. Setting IntegrationDZSetting.Culture does not
        /// change lookups made through AddAgent.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        /// The internal, empty constructor leaves the static members as the only way to use the
        /// class.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AddAgent() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                // Creates the manager on first read with the same unsynchronized check-then-assign
                // used by every class in this namespace.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // Binds lookups to the embedded resources named "Resources.AddAgent" in the
                    // assembly that defines AddAgent. Renaming the class or moving the .resources
                    // file changes which name must exist.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.AddAgent", typeof(AddAgent).Assembly);
                    resourceMan = temp;
                }
                // After the first call this returns the cached instance without further checks.
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                // Null unless assigned, meaning lookups use the current thread's CurrentUICulture.
                return resourceCulture;
            }
            set {
                // Assigning here changes the language for every later AddAgent string read on all
                // threads.
                resourceCulture = value;
            }
        }

        /// <summary>
        /// Reads IDS_Button_ToManagerAgent using resourceCulture, or the thread's UI culture when
        /// that is null.
        /// </summary>
        public static string IDS_Button_ToManagerAgent {
            get {
                return ResourceManager.GetString("IDS_Button_ToManagerAgent", resourceCulture);
            }
        }

        /// <summary>
        /// Error-message properties return plain text only. Any formatting or placeholders inside
        /// the text are left to the caller.
        /// </summary>
        public static string IDS_ErrorMessage_AgentRank {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_AgentRank", resourceCulture);
            }
        }

        public static string IDS_ErrorMessage_DisallowedUsername {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_DisallowedUsername", resourceCulture);
            }
        }

        /// <summary>
        /// AddAgent and EditAgent both define IDS_ErrorMessage_DuplicateEmailAddress. Each is read
        /// from its own class's resource set, so the two texts can differ.
        /// </summary>
        public static string IDS_ErrorMessage_DuplicateEmailAddress {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_DuplicateEmailAddress", resourceCulture);
            }
        }

        public static string IDS_ErrorMessage_DuplicateUsername {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_DuplicateUsername", resourceCulture);
            }
        }

        public static string IDS_ErrorMessage_InValidEmail {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_InValidEmail", resourceCulture);
            }
        }

        public static string IDS_ErrorMessage_InValidPassWord {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_InValidPassWord", resourceCulture);
            }
        }

        /// <summary>
        /// The key is spelled "UnKown" and must match the resource entry exactly for the lookup to
        /// succeed.
        /// </summary>
        public static string IDS_ErrorMessage_UnKownError {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_UnKownError", resourceCulture);
            }
        }

        /// <summary>
        /// The key literal contains "FromField" as written. The entry name in the resource set must
        /// use the same spelling.
        /// </summary>
        public static string IDS_FromField_lblAddNewList {
            get {
                return ResourceManager.GetString("IDS_FromField_lblAddNewList", resourceCulture);
            }
        }

        public static string IDS_FromField_lblAgent {
            get {
                return ResourceManager.GetString("IDS_FromField_lblAgent", resourceCulture);
            }
        }

        public static string IDS_Message_AgentRank_Select {
            get {
                return ResourceManager.GetString("IDS_Message_AgentRank_Select", resourceCulture);
            }
        }

        /// <summary>
        /// Reads IDS_Message_Create_Success from the AddAgent set.
        /// </summary>
        public static string IDS_Message_Create_Success {
            get {
                return ResourceManager.GetString("IDS_Message_Create_Success", resourceCulture);
            }
        }

        public static string IDS_PageDesc {
            get {
                return ResourceManager.GetString("IDS_PageDesc", resourceCulture);
            }
        }

        /// <summary>
        /// Reads the AddAgent page title; the EditAgent class returns its own value for the same
        /// key.
        /// </summary>
        public static string IDS_PageTitle {
            get {
                return ResourceManager.GetString("IDS_PageTitle", resourceCulture);
            }
        }
    }
}


namespace Resources
{
    
    /// <summary>
    /// String accessors bound to the "Resources.EditAgent" resource set, built on the same
    /// lazy-manager and culture-field pattern as the other classes.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    public class EditAgent {
        /// <summary>
        /// Null until EditAgent.ResourceManager is first read, then reused for every later lookup
        /// in this class.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Holds the culture used for every EditAgent lookup. Null defers to CurrentUICulture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        /// Internal and empty; all members are static.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal EditAgent() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                // Only the first read that finds the field null creates a manager; later reads
                // return the stored one.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name "Resources.EditAgent" selects this class's resource set in the
                    // defining assembly and its satellites.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.EditAgent", typeof(EditAgent).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                // Null by default, so localization follows the calling thread until a value is
                // assigned.
                return resourceCulture;
            }
            set {
                // A static assignment: it stays in effect for all threads until Culture is set
                // again.
                resourceCulture = value;
            }
        }

        /// <summary>
        /// Reads IDS_Edit_Manager_Current_Success; this key lacks the "Message" segment its sibling
        /// success keys carry, and the entry name must match as written.
        /// </summary>
        public static string IDS_Edit_Manager_Current_Success {
            get {
                return ResourceManager.GetString("IDS_Edit_Manager_Current_Success", resourceCulture);
            }
        }

        public static string IDS_ErrorMessage_DuplicateEmailAddress {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_DuplicateEmailAddress", resourceCulture);
            }
        }

        public static string IDS_ErrorMessage_Edit_Account_Error {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_Edit_Account_Error", resourceCulture);
            }
        }

        public static string IDS_ErrorMessage_Edit_Contact_Error {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_Edit_Contact_Error", resourceCulture);
            }
        }

        public static string IDS_ErrorMessage_Edit_Current_Error {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_Edit_Current_Error", resourceCulture);
            }
        }

        public static string IDS_ErrorMessage_Edit_PassWord_Error {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_Edit_PassWord_Error", resourceCulture);
            }
        }

        public static string IDS_ErrorMessage_Edit_Profile_Error {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_Edit_Profile_Error", resourceCulture);
            }
        }

        /// <summary>
        /// The "TryPassWord" keys form their own group, separate from the "PassWord" keys, each
        /// with its own error and success entry.
        /// </summary>
        public static string IDS_ErrorMessage_Edit_TryPassWord_Error {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_Edit_TryPassWord_Error", resourceCulture);
            }
        }

        public static string IDS_ErrorMessage_OldTranPassword {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_OldTranPassword", resourceCulture);
            }
        }

        /// <summary>
        /// Reads IDS_ErrorMessage_PasswordCompare from the EditAgent set.
        /// </summary>
        public static string IDS_ErrorMessage_PasswordCompare {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_PasswordCompare", resourceCulture);
            }
        }

        /// <summary>
        /// IDS_ErrorMessage_TranPassword and IDS_ErrorMessage_OldTranPassword are two distinct
        /// entries; each property reads only its own key.
        /// </summary>
        public static string IDS_ErrorMessage_TranPassword {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_TranPassword", resourceCulture);
            }
        }

        public static string IDS_ErrorMessage_UnKownError {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_UnKownError", resourceCulture);
            }
        }

        public static string IDS_FromField_lblAgentRank {
            get {
                return ResourceManager.GetString("IDS_FromField_lblAgentRank", resourceCulture);
            }
        }

        /// <summary>
        /// Reads IDS_Message_Close_Trypassword; the lower-case "p" is part of the key and must
        /// match the entry.
        /// </summary>
        public static string IDS_Message_Close_Trypassword {
            get {
                return ResourceManager.GetString("IDS_Message_Close_Trypassword", resourceCulture);
            }
        }

        public static string IDS_Message_Edit_Account_Success {
            get {
                return ResourceManager.GetString("IDS_Message_Edit_Account_Success", resourceCulture);
            }
        }

        public static string IDS_Message_Edit_Contact_Success {
            get {
                return ResourceManager.GetString("IDS_Message_Edit_Contact_Success", resourceCulture);
            }
        }

        public static string IDS_Message_Edit_PassWord_Success {
            get {
                return ResourceManager.GetString("IDS_Message_Edit_PassWord_Success", resourceCulture);
            }
        }

        public static string IDS_Message_Edit_Profile_Success {
            get {
                return ResourceManager.GetString("IDS_Message_Edit_Profile_Success", resourceCulture);
            }
        }

        public static string IDS_Message_Edit_TryPassWord_Success {
            get {
                return ResourceManager.GetString("IDS_Message_Edit_TryPassWord_Success", resourceCulture);
            }
        }

        /// <summary>
        /// The key is spelled "EixtSiteUrl" and must stay spelled that way here and in the resource
        /// entry, or the property returns null.
        /// </summary>
        public static string IDS_Message_EixtSiteUrl {
            get {
                return ResourceManager.GetString("IDS_Message_EixtSiteUrl", resourceCulture);
            }
        }

        public static string IDS_PageDesc {
            get {
                return ResourceManager.GetString("IDS_PageDesc", resourceCulture);
            }
        }

        public static string IDS_PageTitle {
            get {
                return ResourceManager.GetString("IDS_PageTitle", resourceCulture);
            }
        }

        /// <summary>
        /// Reads IDS_UserIsNotAgent, which has no "Message" or "ErrorMessage" segment, from the
        /// EditAgent set.
        /// </summary>
        public static string IDS_UserIsNotAgent {
            get {
                return ResourceManager.GetString("IDS_UserIsNotAgent", resourceCulture);
            }
        }
    }
}


namespace Resources
{
    
    
    /// <summary>
    /// String accessors bound to the "Resources.PhotoSaveType" resource set. The class holds no
    /// image-saving logic, only text lookups.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    public class PhotoSaveType {
        /// <summary>
        /// Per-class cache for the PhotoSaveType manager.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Culture override for PhotoSaveType lookups only.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        /// Internal and empty, so the class is only used through its static members.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal PhotoSaveType() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                // Lazy creation on first read; every string property below triggers it.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // Binds lookups to the "Resources.PhotoSaveType" base name in the assembly
                    // that defines this class.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.PhotoSaveType", typeof(PhotoSaveType).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                // Returns the stored override, which is null unless assigned.
                return resourceCulture;
            }
            set {
                // Affects every later PhotoSaveType lookup on every thread.
                resourceCulture = value;
            }
        }

        /// <summary>
        /// Reads IDS_btnChangeSet from this class's resource set.
        /// </summary>
        public static string IDS_btnChangeSet {
            get {
                return ResourceManager.GetString("IDS_btnChangeSet", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads IDS_btnChangeSiteSet_Click_Ok_Msg; the "Site" in the key is part of the entry
        /// name.
        /// </summary>
        public static string IDS_btnChangeSiteSet_Click_Ok_Msg {
            get {
                return ResourceManager.GetString("IDS_btnChangeSiteSet_Click_Ok_Msg", resourceCulture);
            }
        }
        
        public static string IDS_help01 {
            get {
                return ResourceManager.GetString("IDS_help01", resourceCulture);
            }
        }
        
        public static string IDS_help02 {
            get {
                return ResourceManager.GetString("IDS_help02", resourceCulture);
            }
        }
        
        public static string IDS_help03 {
            get {
                return ResourceManager.GetString("IDS_help03", resourceCulture);
            }
        }
        
        public static string IDS_help04 {
            get {
                return ResourceManager.GetString("IDS_help04", resourceCulture);
            }
        }
        
        /// <summary>
        /// IDS_help042 is its own key, placed between IDS_help04 and IDS_help05. It is not a second
        /// page of IDS_help04 in the code, which never combines the two.
        /// </summary>
        public static string IDS_help042 {
            get {
                return ResourceManager.GetString("IDS_help042", resourceCulture);
            }
        }
        
        public static string IDS_help05 {
            get {
                return ResourceManager.GetString("IDS_help05", resourceCulture);
            }
        }
        
        public static string IDS_help06 {
            get {
                return ResourceManager.GetString("IDS_help06", resourceCulture);
            }
        }
        
        public static string IDS_help07 {
            get {
                return ResourceManager.GetString("IDS_help07", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads IDS_Invalid_FtpServerPassword_NotComp; "NotComp" is part of the key as written.
        /// </summary>
        public static string IDS_Invalid_FtpServerPassword_NotComp {
            get {
                return ResourceManager.GetString("IDS_Invalid_FtpServerPassword_NotComp", resourceCulture);
            }
        }
        
        public static string IDS_lblFtpHomePath {
            get {
                return ResourceManager.GetString("IDS_lblFtpHomePath", resourceCulture);
            }
        }
        
        public static string IDS_lblFtpServer {
            get {
                return ResourceManager.GetString("IDS_lblFtpServer", resourceCulture);
            }
        }
        
        public static string IDS_lblFtpServerPassword {
            get {
                return ResourceManager.GetString("IDS_lblFtpServerPassword", resourceCulture);
            }
        }
        
        /// <summary>
        /// IDS_lblFtpServerPassword2 is a separate entry from IDS_lblFtpServerPassword. Each
        /// property reads only its own key.
        /// </summary>
        public static string IDS_lblFtpServerPassword2 {
            get {
                return ResourceManager.GetString("IDS_lblFtpServerPassword2", resourceCulture);
            }
        }
        
        public static string IDS_lblFtpServerUserName {
            get {
                return ResourceManager.GetString("IDS_lblFtpServerUserName", resourceCulture);
            }
        }
        
        public static string IDS_lblImageUrlPrefix {
            get {
                return ResourceManager.GetString("IDS_lblImageUrlPrefix", resourceCulture);
            }
        }
        
        public static string IDS_lblMaxUploadSize {
            get {
                return ResourceManager.GetString("IDS_lblMaxUploadSize", resourceCulture);
            }
        }
        
        public static string IDS_lblPhotoSaveType {
            get {
                return ResourceManager.GetString("IDS_lblPhotoSaveType", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is spelled "MaxUploadZize" and must match the resource entry exactly.
        /// </summary>
        public static string IDS_MaxUploadZize_Error {
            get {
                return ResourceManager.GetString("IDS_MaxUploadZize_Error", resourceCulture);
            }
        }
        
        public static string IDS_PageDesc {
            get {
                return ResourceManager.GetString("IDS_PageDesc", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads the PhotoSaveType page title from its own set.
        /// </summary>
        public static string IDS_PageTitle {
            get {
                return ResourceManager.GetString("IDS_PageTitle", resourceCulture);
            }
        }
    }
}


namespace Resources
{
    
    /// <summary>
    /// String accessors bound to the "Resources.EditFeeFree" resource set. It is the smallest class
    /// here, with six string properties.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    public class EditFeeFree {
        /// <summary>
        /// Cache for the EditFeeFree manager, filled on first use.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Culture override local to EditFeeFree.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal EditFeeFree() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    // Uses base name "Resources.EditFeeFree" with this type's assembly for neutral
                    // and satellite lookups.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.EditFeeFree", typeof(EditFeeFree).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                // Static assignment; it stays in effect for all threads until changed.
                resourceCulture = value;
            }
        }

        public static string IDS_Button_Edit {
            get {
                return ResourceManager.GetString("IDS_Button_Edit", resourceCulture);
            }
        }

        /// <summary>
        /// EditFeeFree has its own IDS_ErrorMessage_Error, separate from the one in
        /// IntegrationDZSetting.
        /// </summary>
        public static string IDS_ErrorMessage_Error {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_Error", resourceCulture);
            }
        }

        /// <summary>
        /// Reads IDS_Message_DuplicateName from the EditFeeFree set.
        /// </summary>
        public static string IDS_Message_DuplicateName {
            get {
                return ResourceManager.GetString("IDS_Message_DuplicateName", resourceCulture);
            }
        }

        public static string IDS_Message_Success {
            get {
                return ResourceManager.GetString("IDS_Message_Success", resourceCulture);
            }
        }

        public static string IDS_PageDesc {
            get {
                return ResourceManager.GetString("IDS_PageDesc", resourceCulture);
            }
        }

        public static string IDS_PageTitle {
            get {
                return ResourceManager.GetString("IDS_PageTitle", resourceCulture);
            }
        }
    }
}


namespace Resources
{
    
    
    /// <summary>
    /// String accessors bound to the "Resources.SendCouponToUsers" resource set. The class only
    /// returns text and sends nothing.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    public class SendCouponToUsers {
        /// <summary>
        /// Cache for the SendCouponToUsers manager.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Culture override local to SendCouponToUsers.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal SendCouponToUsers() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    // Uses base name "Resources.SendCouponToUsers"; a missing neutral set surfaces
                    // as an exception on the first string read.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.SendCouponToUsers", typeof(SendCouponToUsers).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                // Applies to all later lookups through this class on any thread.
                resourceCulture = value;
            }
        }

        public static string IDS_FormField_DateCreated {
            get {
                return ResourceManager.GetString("IDS_FormField_DateCreated", resourceCulture);
            }
        }

        public static string IDS_FormField_Email {
            get {
                return ResourceManager.GetString("IDS_FormField_Email", resourceCulture);
            }
        }
        
        /// <summary>
        /// IDS_FormField_SendCouponToSearchUsers and IDS_FormField_SendCouponToUsers are separate
        /// entries; each property reads only its own key.
        /// </summary>
        public static string IDS_FormField_SendCouponToSearchUsers {
            get {
                return ResourceManager.GetString("IDS_FormField_SendCouponToSearchUsers", resourceCulture);
            }
        }
        
        public static string IDS_FormField_SendCouponToUsers {
            get {
                return ResourceManager.GetString("IDS_FormField_SendCouponToUsers", resourceCulture);
            }
        }
        
        public static string IDS_FormField_UserName {
            get {
                return ResourceManager.GetString("IDS_FormField_UserName", resourceCulture);
            }
        }
        
        /// <summary>
        /// IDS_FormField_UserName1 is a separate key from IDS_FormField_UserName, and the two may
        /// hold different text.
        /// </summary>
        public static string IDS_FormField_UserName1 {
            get {
                return ResourceManager.GetString("IDS_FormField_UserName1", resourceCulture);
            }
        }
        
        public static string IDS_Message_AddSendCouponToUsers {
            get {
                return ResourceManager.GetString("IDS_Message_AddSendCouponToUsers", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads IDS_Message_UnCheck from the SendCouponToUsers set.
        /// </summary>
        public static string IDS_Message_UnCheck {
            get {
                return ResourceManager.GetString("IDS_Message_UnCheck", resourceCulture);
            }
        }
        
        public static string IDS_PageDesc {
            get {
                return ResourceManager.GetString("IDS_PageDesc", resourceCulture);
            }
        }
        
        public static string IDS_PageTitle {
            get {
                return ResourceManager.GetString("IDS_PageTitle", resourceCulture);
            }
        }
    }
}


namespace Resources
{
    
    /// <summary>
    /// String accessors bound to the "Resources.IPBannings" resource set. The class holds no
    /// address checks, only text lookups.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    public class IPBannings {
        /// <summary>
        /// Cache for the IPBannings manager.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Culture override local to IPBannings.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal IPBannings() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    // Uses base name "Resources.IPBannings" with this type's assembly.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.IPBannings", typeof(IPBannings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                // Static assignment; it changes the language for all threads reading this class.
                resourceCulture = value;
            }
        }

        public static string IDS_Button_DeleteBanningIP {
            get {
                return ResourceManager.GetString("IDS_Button_DeleteBanningIP", resourceCulture);
            }
        }

        public static string IDS_Button_DeleteSelect {
            get {
                return ResourceManager.GetString("IDS_Button_DeleteSelect", resourceCulture);
            }
        }

        public static string IDS_DataField_IPAddress {
            get {
                return ResourceManager.GetString("IDS_DataField_IPAddress", resourceCulture);
            }
        }

        /// <summary>
        /// Reads IDS_DataField_IPEndDesc from the IPBannings set.
        /// </summary>
        public static string IDS_DataField_IPEndDesc {
            get {
                return ResourceManager.GetString("IDS_DataField_IPEndDesc", resourceCulture);
            }
        }

        public static string IDS_ErrorMessage_DeleteUnCheck {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_DeleteUnCheck", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_IPAddress {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_IPAddress", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_IPAddressInvalid {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_IPAddressInvalid", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_IPEnd {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_IPEnd", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key starts with "IDs_", unlike its neighbours. Lookup is case-sensitive unless a
        /// caller sets IgnoreCase on the public ResourceManager, so an entry named
        /// "IDS_Header_Date" would not match.
        /// </summary>
        public static string IDs_Header_Date {
            get {
                return ResourceManager.GetString("IDs_Header_Date", resourceCulture);
            }
        }
        
        public static string IDS_Header_IPAddress {
            get {
                return ResourceManager.GetString("IDS_Header_IPAddress", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads IDS_Literal_AddIPBind from the IPBannings set.
        /// </summary>
        public static string IDS_Literal_AddIPBind {
            get {
                return ResourceManager.GetString("IDS_Literal_AddIPBind", resourceCulture);
            }
        }
        
        public static string IDS_Message_AddBanningIPSuccess {
            get {
                return ResourceManager.GetString("IDS_Message_AddBanningIPSuccess", resourceCulture);
            }
        }
        
        public static string IDS_Message_DeleteIPSuccess {
            get {
                return ResourceManager.GetString("IDS_Message_DeleteIPSuccess", resourceCulture);
            }
        }
        
        public static string IDS_PageDesc {
            get {
                return ResourceManager.GetString("IDS_PageDesc", resourceCulture);
            }
        }
        
        public static string IDS_PageTitle {
            get {
                return ResourceManager.GetString("IDS_PageTitle", resourceCulture);
            }
        }
    }
}


namespace Resources
{
    
    /// <summary>
    /// String accessors bound to the "Resources.ProductReviewsManage" resource set. It is the
    /// largest class here, with button, header, form-field and message texts.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    public class ProductReviewsManage {
        /// <summary>
        /// Cache for the ProductReviewsManage manager.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Culture override local to ProductReviewsManage.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ProductReviewsManage() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    // Uses base name "Resources.ProductReviewsManage" with this type's assembly.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.ProductReviewsManage", typeof(ProductReviewsManage).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                // Static assignment that applies to every later lookup through this class.
                resourceCulture = value;
            }
        }
        
        public static string IDS_Button_AgreeRequest {
            get {
                return ResourceManager.GetString("IDS_Button_AgreeRequest", resourceCulture);
            }
        }
        
        public static string IDS_Button_Back {
            get {
                return ResourceManager.GetString("IDS_Button_Back", resourceCulture);
            }
        }
        
        public static string IDS_Button_DeleteAll {
            get {
                return ResourceManager.GetString("IDS_Button_DeleteAll", resourceCulture);
            }
        }
        
        public static string IDS_Button_Reply {
            get {
                return ResourceManager.GetString("IDS_Button_Reply", resourceCulture);
            }
        }
        
        public static string IDS_Button_Show {
            get {
                return ResourceManager.GetString("IDS_Button_Show", resourceCulture);
            }
        }
        
        public static string IDS_Button_Top {
            get {
                return ResourceManager.GetString("IDS_Button_Top", resourceCulture);
            }
        }
        
        /// <summary>
        /// The "dsHead" keys form their own group; each of the five properties reads exactly one
        /// entry.
        /// </summary>
        public static string IDS_dsHead_Rate {
            get {
                return ResourceManager.GetString("IDS_dsHead_Rate", resourceCulture);
            }
        }
        
        public static string IDS_dsHead_ReplyTime {
            get {
                return ResourceManager.GetString("IDS_dsHead_ReplyTime", resourceCulture);
            }
        }
        
        public static string IDS_dsHead_ReplyUser {
            get {
                return ResourceManager.GetString("IDS_dsHead_ReplyUser", resourceCulture);
            }
        }
        
        public static string IDS_dsHead_Time {
            get {
                return ResourceManager.GetString("IDS_dsHead_Time", resourceCulture);
            }
        }
        
        public static string IDS_dsHead_User {
            get {
                return ResourceManager.GetString("IDS_dsHead_User", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_NoReplyText {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_NoReplyText", resourceCulture);
            }
        }
        
        public static string IDS_FormField_DealRequest {
            get {
                return ResourceManager.GetString("IDS_FormField_DealRequest", resourceCulture);
            }
        }
        
        public static string IDS_FormField_Reply {
            get {
                return ResourceManager.GetString("IDS_FormField_Reply", resourceCulture);
            }
        }
        
        public static string IDS_FormField_ReplyText {
            get {
                return ResourceManager.GetString("IDS_FormField_ReplyText", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads IDS_FormField_Reviewspt; the key is used as written and must match the entry.
        /// </summary>
        public static string IDS_FormField_Reviewspt {
            get {
                return ResourceManager.GetString("IDS_FormField_Reviewspt", resourceCulture);
            }
        }
        
        public static string IDS_FormField_ReviewText {
            get {
                return ResourceManager.GetString("IDS_FormField_ReviewText", resourceCulture);
            }
        }
        
        public static string IDS_FormField_ReviewTitle {
            get {
                return ResourceManager.GetString("IDS_FormField_ReviewTitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// Error and success messages are paired per action: delete, reply and top each have one
        /// key of each kind.
        /// </summary>
        public static string IDS_Message_Delete_Error {
            get {
                return ResourceManager.GetString("IDS_Message_Delete_Error", resourceCulture);
            }
        }
        
        public static string IDS_Message_Delete_Success {
            get {
                return ResourceManager.GetString("IDS_Message_Delete_Success", resourceCulture);
            }
        }
        
        public static string IDS_Message_Reply_Error {
            get {
                return ResourceManager.GetString("IDS_Message_Reply_Error", resourceCulture);
            }
        }
        
        public static string IDS_Message_Reply_Success {
            get {
                return ResourceManager.GetString("IDS_Message_Reply_Success", resourceCulture);
            }
        }
        
        public static string IDS_Message_Top_Error {
            get {
                return ResourceManager.GetString("IDS_Message_Top_Error", resourceCulture);
            }
        }
        
        public static string IDS_Message_Top_Success {
            get {
                return ResourceManager.GetString("IDS_Message_Top_Success", resourceCulture);
            }
        }
        
        public static string IDS_PageDesc {
            get {
                return ResourceManager.GetString("IDS_PageDesc", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads this page's title; like every property here, it returns null if the key is absent
        /// from all cultures.
        /// </summary>
        public static string IDS_PageTitle {
            get {
                return ResourceManager.GetString("IDS_PageTitle", resourceCulture);
            }
        }
    }
}
