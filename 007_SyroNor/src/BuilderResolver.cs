using System;using System.Collections.Generic;namespace SyroNor.Utility{internal sealed class BuilderResolver{protected internal static readonly BuilderResolver fontList;}}
