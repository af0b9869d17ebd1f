using System;

namespace WixSharpHelpers;

using System.Collections.Generic;

public interface IInstalledProgramsHelper
{
    List<string> GetInstalledMsiPrograms(IEnumerable<Guid> programs, bool nameWithVersion);

    List<string> GetInstalledInnoSetupPrograms(IEnumerable<string> programUninstallKeys);
}
