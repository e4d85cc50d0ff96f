// Stand-in for the maker's vision library: only the type that VisionRunner.Models names, with none
// of its members, since the library calls none of them.

namespace IDEA.Vision.Models;

/// <summary>
/// The detailed result of a vision step, as carried inside a VisionStepResult
/// </summary>
public class TransportableVisionStepResult
{
}
