// Helper classes and namespaces of the web application that pages name in using directives
// (e.g. "using ConfigHelper = FineUIPro.Web.common.ConfigHelper;", "using FineUIPro.Web.Comm;")
// without calling any member of them. They exist so that those directives resolve.

namespace FineUIPro.Web.common
{
    public static class Appsettings
    {
    }

    public static class ConfigHelper
    {
    }

    public static class HeBingSQL
    {
    }

    public static class JsonHelper
    {
    }

    public static class StrToIdHelper
    {
    }
}

namespace FineUIPro.Web.UIHelper
{
    internal static class NamespaceMarker
    {
    }
}

namespace FineUIPro.Web.TransRectificationEngineering
{
    internal static class NamespaceMarker
    {
    }
}

namespace FineUIPro.Web.Comm
{
    internal static class NamespaceMarker
    {
    }
}

namespace FineUIPro.Web.HSSE.EduTrain
{
    internal static class NamespaceMarker
    {
    }
}

namespace FineUIPro.Web.DataShow
{
    internal static class NamespaceMarker
    {
    }
}

namespace FineUIPro.Web.HJGL.WeldManage
{
    internal static class NamespaceMarker
    {
    }
}

namespace FineUIPro.Web.CQMS.HJGL
{
    internal static class NamespaceMarker
    {
    }
}

namespace FineUIPro.Web.share
{
    internal static class NamespaceMarker
    {
    }
}
