using IDEA.Vision.Models;
using Newtonsoft.Json;

namespace VisionRunner.Models.Results;

/// <summary>
/// The response of a vision step
/// </summary>
public class VisionStepResult
{
    /// <summary>
    /// Whether the step passed or not
    /// </summary>
    public bool Passed { get; set; }

    /// <summary>
    /// The details of the result (e.g. why it failed)
    /// </summary>
    public string Details { get; set; }

    /// <summary>
    /// The detailed data about the steps tuning - contains all measurements
    /// </summary>
    public TransportableVisionStepResult DetailedResult { get; set; }

    /// <summary>
    /// Constructor
    /// </summary>
    public VisionStepResult()
    {

    }

    /// <summary>
    /// Construct the class with required data
    /// </summary>
    /// <param name="passed">Whether it passed/failed</param>
    /// <param name="details">More relevant data (such as failure reason)</param>
    /// <param name="advancedData">The advanced data that contains all the measurements</param>
    public VisionStepResult(bool passed, string details, TransportableVisionStepResult advancedData)
    {
        // With no setting for it, Newtonsoft.Json uses the parameterless constructor, so this one
        // is only for building results in code.
        Passed = passed;
        Details = details;
        // May be null; the JSON for a result then carries a null detailed-result field.
        DetailedResult = advancedData;
    }


}
