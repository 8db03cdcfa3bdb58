// Stand-in for the host's ribbon plot-wizard plug-in contract: registers a module's manager.
using System;

namespace AspenTech.AspenPlus.Infrastructure
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class RibbonPlotWizardMgrAttribute : Attribute
    {
        public RibbonPlotWizardMgrAttribute(string id, Type type)
        {
            Id = id;
            Type = type;
        }

        public string Id { get; }

        public Type Type { get; }
    }
}
