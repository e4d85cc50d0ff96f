using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VisionRunner.Models.Commands;

/// <summary>
/// Options for running the step
/// </summary>
public class StepRunningOptions
{
    /// <summary>
    /// Constructor - defaults to null
    /// </summary>
    public StepRunningOptions()
    {
        // Names default to empty rather than null so the receiver can test them with string
        // comparisons without null checks.
        ModelName = string.Empty;
        ProcName = string.Empty;
        VstepName = string.Empty;
        // Fiducial use is on by default; the image-generation factory turns it off explicitly,
        // while the paste and history factories keep this default.
        UseFiducial = true;
        ShowImage = false;
        UseLastCapture = false;
        UseLastFiducialData = false;
        // Zero is used as the "not given" nest value; the factories map a null nest to it, so a
        // caller cannot tell zero apart from "read from the UI" on the receiving side.
        Nest = 0;
        // Only ImageGenerationProps is set here; ImagePasteProps and ImageToHistoryProps are left
        // null by omission, with the same effect.
        ImageGenerationProps = null;
    }

    /// <summary>
    /// In which nest to run
    /// </summary>
    public int Nest { get; set; }

    /// <summary>
    /// The model name to load/activate
    /// </summary>
    public string ModelName { get; set; }

    /// <summary>
    /// The name of the process to load
    /// </summary>
    public string ProcName { get; set; }

    /// <summary>
    /// The step name to run
    /// </summary>
    public string VstepName { get; set; }

    /// <summary>
    /// The step will run using the last captured image
    /// </summary>
    public bool UseLastCapture { get; set; }

    /// <summary>
    /// Show the captured image (probably not needed if C# app is running in UI mode)
    /// </summary>
    public bool ShowImage { get; set; }

    /// <summary>
    /// Use fiducial - should we capture another image if a fiducial wasn't found
    /// </summary>
    public bool UseFiducial { get; set; }

    /// <summary>
    /// Defaults to false and is set false again for image generation.
    /// </summary>
    public bool UseLastFiducialData { get; set; }

    /// <summary>
    /// Any extra data needed for generating images
    /// </summary>
    public ImageGenerationProps ImageGenerationProps { get; set; }

    /// <summary>
    /// Any extra data needed for pasting images
    /// </summary>
    public ImagePasteProps ImagePasteProps { get; set; }

    /// <summary>
    /// Any extra data needed for adding images to the history folder
    /// </summary>
    public ImageToHistoryProps ImageToHistoryProps { get; set; }

    /// <summary>
    /// Creates an object with requested properties set for generating images
    /// </summary>
    /// <param name="modelName">Name of the model to load</param>
    /// <param name="procName">Name of the process to load</param>
    /// <param name="imageGenerationOptions">Required props for image generation</param>
    /// <param name="nest">The nest location for image generation (Defaults to whatever set in UI)</param>
    /// <returns></returns>
    public static StepRunningOptions CreateImageGenerationOptions(string modelName, string procName, ImageGenerationProps imageGenerationOptions, int? nest = null)
    {
        // Every flag is spelled out instead of relying on constructor defaults, which mainly
        // matters for UseFiducial, whose default is true.
        return new StepRunningOptions
        {
            ModelName = modelName,
            ProcName = procName,
            Nest = nest ?? 0,
            UseFiducial = false,
            UseLastCapture = false,
            UseLastFiducialData = false,
            VstepName = string.Empty,
            ImageGenerationProps = imageGenerationOptions
        };
    }

    /// <summary>
    /// Create options for pasting an image
    /// </summary>
    /// <param name="modelName">To group the images requested</param>
    /// <param name="imagePasteProps">The properties relevant to pasting/saving</param>
    /// <param name="nest">The nest location (if not passed the value will be read from the UI)</param>
    /// <returns></returns>
    public static StepRunningOptions CreateImagePasteOptions(string modelName, ImagePasteProps imagePasteProps, int? nest = null)
    {
        // ProcName and VstepName stay empty and UseFiducial stays true; only the nest, model and
        // paste props are meaningful for this command.
        return new StepRunningOptions() { Nest = nest ?? 0, ModelName = modelName, ImagePasteProps = imagePasteProps };
    }

    /// <summary>
    /// Create options for moving an image to the history folder
    /// </summary>
    /// <param name="modelName">To group the images requested</param>
    /// <param name="imageToHistoryOptions">The props relevant for moving an image to the history folder</param>
    /// <param name="nest">The nest location (if not passed the value will be read from the UI)</param>
    /// <returns></returns>
    public static StepRunningOptions CreateImageToHistoryOptions(string modelName, ImageToHistoryProps imageToHistoryOptions, int? nest = null)
    {
        // Same pattern as the paste factory; the process to read from travels inside
        // ImageToHistoryProps rather than in ProcName.
        return new StepRunningOptions() { Nest = nest ?? 0, ModelName = modelName, ImageToHistoryProps = imageToHistoryOptions };
    }
}

/// <summary>
/// Contains extra data needed for generating an image
/// </summary>
public class ImageGenerationProps
{
    /// <summary>
    /// Default constructor
    /// </summary>
    public ImageGenerationProps()
    {
        // Lists start empty, not null, so the receiver can iterate them when a message omits them.
        PassedStepList = new List<SingleStepRunningData>();
        FailedStepList = new List<SingleStepRunningData>();
        ImagePath = string.Empty;
        RectangleThickness = 0;
        NumberFontSize = 0;
    }

    /// <summary>
    /// Create an object with required properties
    /// </summary>
    /// <param name="passedSteps">Names of the steps passing (will be drawn in green)</param>
    /// <param name="failedSteps">Names of the steps failing (will be drawn in red)</param>
    /// <param name="imagePath">Path for saving the image (ensure it doesnt exist already)</param>
    /// <param name="imageRectThickness">The rectangle thickness of the marked steps</param>
    /// <param name="imageNumberFontSize">The font size of the number displayed inside the rectangle surrounding the steps</param>
    /// <exception cref="ArgumentException"></exception>
    public ImageGenerationProps(IEnumerable<SingleStepRunningData> passedSteps, IEnumerable<SingleStepRunningData> failedSteps, string imagePath, int imageRectThickness, int imageNumberFontSize)
    {
        // Null is rejected but an empty sequence is accepted, so both lists may be empty despite
        // the message wording.
        if (passedSteps == null)
            throw new ArgumentException("At least one step name is required", nameof(passedSteps));
        if (failedSteps == null)
            throw new ArgumentException("At least one step name is required", nameof(failedSteps));
        // Only null and empty are rejected; a whitespace-only path passes.
        if (string.IsNullOrEmpty(imagePath))
            throw new ArgumentException("An image path is required", nameof(imagePath));
        // The sequences are materialized immediately so a lazy query is not enumerated again later
        // or serialized as a deferred enumerable.
        PassedStepList = passedSteps.ToList();
        FailedStepList = failedSteps.ToList();
        ImagePath = imagePath;
        // Thickness and font size are not range-checked; zero or negative values pass through
        // unchanged.
        RectangleThickness = imageRectThickness;
        NumberFontSize = imageNumberFontSize;
    }

    /// <summary>
    /// The steps that passed and their running index
    /// </summary>
    public List<SingleStepRunningData> PassedStepList { get; set; }

    /// <summary>
    /// The steps that failed and their running index
    /// </summary>
    public List<SingleStepRunningData> FailedStepList { get; set; }

    /// <summary>
    /// Where to save the image
    /// </summary>
    public string ImagePath { get; set; }

    /// <summary>
    /// What the rectangle drawn should look like
    /// </summary>
    public int RectangleThickness { get; set; }

    /// <summary>
    /// What should the font size of the running index number drawn within the rectangle be
    /// </summary>
    public int NumberFontSize { get; set; }
}

/// <summary>
/// Contains extra data needed for moving the last captured image to the Image History folder
/// </summary>
public class ImageToHistoryProps
{
    /// <summary>
    /// Default constructor
    /// </summary>
    public ImageToHistoryProps()
    {

    }

    /// <summary>
    /// No constructor checks this value, so zero or negative limits reach the receiver as they are.
    /// </summary>
    public int MaxImagesInFolder { get; set; }

    /// <summary>
    /// Create an object with required properties
    /// </summary>
    /// <param name="sourceProcessName">The name of the process loaded that contains the last image grabbed</param>
    /// <param name="maxImagesInFolder">The maximum number of images in the Image History folder</param>
    /// <param name="pasteFormat">The format the image has in the history folder</param>
    /// <param name="explicitFolderNamePath">An optional parameter for setting the inner folder name within the Image History path</param>
    /// <exception cref="ArgumentException"></exception>
    public ImageToHistoryProps(string sourceProcessName, int maxImagesInFolder, ImageHistoryPasteFormat pasteFormat, string explicitFolderNamePath = null)
    {
        if (string.IsNullOrEmpty(sourceProcessName))
            throw new ArgumentException("Process 'from' is required", nameof(sourceProcessName));
        // Rejects numeric values that have no named member, e.g. a cast of 7 to
        // ImageHistoryPasteFormat, while Bmp, the zero value, is accepted.
        if (!Enum.IsDefined(pasteFormat))
            throw new ArgumentException("Paste image format is required", nameof(pasteFormat));
        SourceProcessName = sourceProcessName;
        PasteFormat = pasteFormat;
        MaxImagesInFolder = maxImagesInFolder;
        // Null means no explicit inner folder name; the receiver chooses the folder.
        ExplicitFolderNamePath = explicitFolderNamePath;
    }

    /// <summary>
    /// The process which loaded the image of interest
    /// </summary>
    public string SourceProcessName { get; set; }

    /// <summary>
    /// The inner folder name within the Image History path
    /// </summary>
    public string ExplicitFolderNamePath { get; set; }

    /// <summary>
    /// The paste image format
    /// </summary>
    public ImageHistoryPasteFormat PasteFormat { get; set; }
}

/// <summary>
/// Contains extra data needed for pasting an image
/// </summary>
public class ImagePasteProps
{
    /// <summary>
    /// Default constructor
    /// </summary>
    public ImagePasteProps()
    {
        // Empty defaults come only from this constructor; the checking constructor below refuses
        // empty names, so JSON deserialization, which uses this one, can produce an object the
        // other would reject.
        SourceProcessName = string.Empty;
        DestinationProcessName = string.Empty;
    }

    /// <summary>
    /// Create an object with required properties
    /// </summary>
    /// <param name="sourceProcessName">The name of the process from which to grab the image</param>
    /// <param name="destinationProcessName">The name of the process to which to paste the image</param>
    public ImagePasteProps(string sourceProcessName, string destinationProcessName)
    {
        // Only null and empty are refused; the same name for source and destination is allowed.
        if (string.IsNullOrEmpty(sourceProcessName))
            throw new ArgumentException("Process 'from' is required", nameof(sourceProcessName));
        if (string.IsNullOrEmpty(destinationProcessName))
            throw new ArgumentException("Process 'to' is required", nameof(destinationProcessName));
        SourceProcessName = sourceProcessName;
        DestinationProcessName = destinationProcessName;
    }

    /// <summary>
    /// The name of the process from which to grab the image
    /// </summary>
    public string SourceProcessName { get; set; }

    /// <summary>
    /// The name of the process to which to paste the image
    /// </summary>
    public string DestinationProcessName { get; set; }
}

/// <summary>
/// Simple data that's used for image generation
/// </summary>
public class SingleStepRunningData
{
    /// <summary>
    /// Default constructor
    /// </summary>
    public SingleStepRunningData()
    {
        // Index 0 here is outside the 1-based range the parameterized constructor describes, so it
        // marks data that was never set.
        Name = string.Empty;
        Index = 0;
    }

    /// <summary>
    /// Create an object with the required props
    /// </summary>
    /// <param name="name">The name of the step</param>
    /// <param name="index">The running index (1-based)</param>
    public SingleStepRunningData(string name, int index)
    {
        Name = name;
        // Not validated; the receiver relies on the caller to pass the 1-based running index.
        Index = index;
    }

    /// <summary>
    /// The step's name
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Steps 'running index' - 1 - used for marking steps in images
    /// </summary>
    public int Index { get; set; }
}
