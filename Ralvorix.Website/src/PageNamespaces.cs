// Namespaces that code-behinds import (their using directives) and that hold none of the types those pages use: the
// types stand elsewhere in LS (NoViewStatePage in LS, Tr in LS.CF ...). Declared so the imports resolve.
namespace LS.NoViewState { }
namespace LS.Localization { }
namespace LS.RF.Manual { }
namespace LsKeyValidations { }
namespace Ralvorix.BaseClasses { }
namespace Ralvorix.Models.Misc { }
namespace Ralvorix.CustomModels { }
namespace Ralvorix.Paging { }
namespace Ralvorix.DataAccess { }
namespace Ralvorix.ViewModels.DataTables { }
namespace Ralvorix.Web.Modules { }
namespace Ralvorix.ExtensionMethods { }
