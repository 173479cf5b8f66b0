// Namespaces that the code imports and that hold no type of their own.
namespace syberia.Models { }
namespace TRIP.Model { }
namespace syberia.Utility { }
namespace syberia.Model.Request { }
namespace syberia.Model.Response { }
namespace syberia.Core.ApiAccessor.Exceptions { }
namespace VTP.Helpers { }
namespace XamarinData.Models.Customer { }
