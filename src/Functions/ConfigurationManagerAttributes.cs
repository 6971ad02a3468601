/*
 * Holds a nullable per-setting flag for showing a range as a percent.
 */
using JetBrains.Annotations;

namespace MagicRevamp.Functions;

public class ConfigurationManagerAttributes
{
    [UsedImplicitly] public bool? ShowRangeAsPercent;
}
