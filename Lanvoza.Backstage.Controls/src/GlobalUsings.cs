// The older pages name Pager and YesNoRadioButtonList as controls of Lanvoza.Controls; they stand in
// ASPNET.WebControls, where the newer admin pages take them from, so every file of this part sees them there.
global using Pager = ASPNET.WebControls.Pager;
global using YesNoRadioButtonList = ASPNET.WebControls.YesNoRadioButtonList;
