// Namespaces that files of the program import with `using` but take nothing from.
// Declaring them empty lets those using directives compile.

namespace Entity { }
namespace Entity.EAI { }
namespace Control.EAI { }
namespace Control.Common { }
namespace UCOM { }
namespace Control.TN { }
namespace Control.UserManage { }
namespace Control.KC { }
namespace FileFormat { }
namespace FileFormat.STK.Excel { }
namespace FileFormat.STK.Batch { }
namespace Common.EAI { }
namespace Boundary.STK.Properties { }
namespace Boundary.DORREVIK.Barcode { }
