/*
 * Delegate for link priority changes, with the standard sender and EventArgs signature and no
 * extra data.
 */
using System;
using Elsalix.Rooster.ViewModel.Enums;

using MDL = Elsalix.Rooster.Model;
using ViewModel = Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.Common;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.Linking
{
    public delegate void LinkPriorityChangedEventHandler(object sender, EventArgs e);
}
