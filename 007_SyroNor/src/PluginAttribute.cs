using System;namespace SyroNor.Utility{internal delegate void PluginAttribute(object sender,MemoryEventArgs e);}
