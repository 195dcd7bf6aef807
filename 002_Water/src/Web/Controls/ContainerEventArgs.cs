/*
 * Declares one empty EventArgs subclass per container or pager event, so each handler signature
 * has a type of its own. None of them carries any data.
 */
using System;

namespace Water.Web.Controls
{
    // The arguments of the container and pager event handlers.
    public class ContainerViewModeEventArgs : EventArgs { }
    public class ContainerCommandEventArgs : EventArgs { }
    public class ContainerDeleteEventArgs : EventArgs { }
    public class ContainerDeletedEventArgs : EventArgs { }
    public class ContainerInsertEventArgs : EventArgs { }
    public class ContainerInsertedEventArgs : EventArgs { }
    public class ContainQueryEventArgs : EventArgs { }
    public class ContainerUpdateEventArgs : EventArgs { }
    public class ContainerUpdatedEventArgs : EventArgs { }
    public class PageChangingEventArgs : EventArgs { }
}
