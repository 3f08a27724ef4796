using System;using System.Collections.Generic;using System.Collections;using System.Collections.Specialized;using System.CodeDom;
namespace SyroNor.Utility{internal sealed class DeviceCollection{internal static readonly DeviceCollection fontList;}
}
