/*
 * Declares three event delegate types, each with the same object-sender and EventArgs signature as
 * EventHandler.
 */
using System;

namespace Lanvoza.Backstage.Controls
{
    public delegate void EditCategoryEventHandler(object sender, EventArgs e);

    public delegate void ProductImageEventHandler(object sender, EventArgs e);

    public delegate void SelectEventHandler(object sender, EventArgs e);
}
