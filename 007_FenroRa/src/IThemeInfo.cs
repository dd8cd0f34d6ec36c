/*
 * Contract returning the list of ThemeInfo records stored for a theme.
 */
using System.Collections.Generic;

namespace FenroRa
{
    public interface IThemeInfo
    {
        List<ThemeInfo> getThemeInfo();
    }
}
