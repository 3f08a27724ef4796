using System;namespace SyroNor.Utility{internal sealed class DeviceProvider{protected internal static readonly DeviceProvider fontList;}}
