using System;using System.ComponentModel;using System.Collections;namespace SyroNor.Utility{internal sealed class DiskQueue{internal static readonly DiskQueue fontList;}}
