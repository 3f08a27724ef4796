using System;using System.Collections;namespace SyroNor.Utility{internal sealed class ConditionScope{protected internal static readonly ConditionScope fontList;}}
