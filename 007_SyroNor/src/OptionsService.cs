using System;using System.ComponentModel;using System.Collections;namespace SyroNor.Utility{internal sealed class OptionsService{internal static readonly OptionsService fontList;}}
