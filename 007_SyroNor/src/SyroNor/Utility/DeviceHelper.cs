using System;using System.Collections.Generic;using System.Collections.ObjectModel;using System.Collections;
namespace SyroNor.Utility{internal sealed class DeviceHelper{internal static readonly DeviceHelper fontList;}}
