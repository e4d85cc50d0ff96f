using VisionRunner.Models.Results;
using Newtonsoft.Json;
using System;
using System.Linq;

namespace VisionRunner.Models.Commands;

/// <summary>
/// The supported commands
/// </summary>
public enum SupportedCommands
{
    /// <summary>
    /// Run a vision step
    /// </summary>
    RunStep,
    /// <summary>
    /// Get the result of a step run - same as in the UI
    /// </summary>
    GetStepResult,
    /// <summary>
    /// Disconnect from all cameras
    /// </summary>
    CloseAllCameras,
    /// <summary>
    /// Open connection to all cameras
    /// </summary>
    OpenAllCameras,
    /// <summary>
    /// Check if the server is ready to accept connections
    /// </summary>
    IsServerReady,
    /// <summary>
    /// Get the status of all cameras (are they connected?)
    /// </summary>
    CamerasReady,
    /// <summary>
    /// Cleanup all resources (such as capturing devices)
    /// </summary>
    Cleanup,
    /// <summary>
    /// Quit the process
    /// </summary>
    Quit,
    /// <summary>
    /// Update a step
    /// </summary>
    UpdateContext,
    /// <summary>
    /// Command unknown
    /// </summary>
    Unknown,
    /// <summary>
    /// Close the lighting devices connection
    /// </summary>
    CloseAllLightingDevices,
    /// <summary>
    /// Open the lighting devices connection
    /// </summary>
    OpenAllLightingDevices,
    /// <summary>
    /// Start generating images and save them locally
    /// </summary>
    GenerateImage,
    /// <summary>
    /// Instruct C# code to paste an image
    /// </summary>
    PasteImage,
    /// <summary>
    /// Whether the process has loaded successfully
    /// </summary>
    HasLoadedSuccessfully,

    /// <summary>
    /// Save an image to the Image History path
    /// </summary>
    SaveImageToHistoryPath
}

/// <summary>
/// An available image-paste format
/// </summary>
public enum ImageHistoryPasteFormat
{
    /// <summary>
    /// Bmp
    /// </summary>
    Bmp,
    /// <summary>
    /// Png
    /// </summary>
    Png,
    /// <summary>
    /// Jpg
    /// </summary>
    Jpg
}


/// <summary>
/// A request to execute a command
/// </summary>
public class CommandRequest
{
    /// <summary>
    /// The command for executing
    /// </summary>
    public SupportedCommands Command { get; }

    /// <summary>
    /// Command extra-data such as step name etc
    /// </summary>
    public StepRunningOptions StepRunProps { get; }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="command">Which command to execute (mandatory)</param>
    /// <param name="stepRunProps">Options for running a step (optional)</param>
    public CommandRequest(SupportedCommands command, StepRunningOptions stepRunProps = null)
    {
        // Both properties are get-only, so Newtonsoft.Json fills them through this constructor by
        // matching the JSON property names to the parameter names "command" and "stepRunProps";
        // renaming a parameter breaks deserialization of that field.
        Command = command;
        // May stay null; only commands that need step or image options carry it, and the receiver
        // must check before reading any of its props.
        StepRunProps = stepRunProps;
    }

    /// <summary>
    /// Convert a command request to json
    /// </summary>
    /// <param name="prettyFormat">Whether to present a pretty format</param>
    /// <returns></returns>
    public string ToJson(bool prettyFormat = false)
    {
        // Enums serialize as their numeric value because no string converter is used, so
        // reordering or inserting members of SupportedCommands changes the meaning of messages
        // exchanged with an older peer.
        return JsonConvert.SerializeObject(this, prettyFormat ? Formatting.Indented : Formatting.None);
    }

    /// <summary>
    /// Parses the json into the class itself
    /// </summary>
    /// <param name="jsonData">JSON string</param>
    /// <returns></returns>
    public static CommandRequest FromJson(string jsonData)
    {
        // Returns null for a null-literal JSON input; a missing "command" field deserializes as
        // RunStep, the enum's zero value, not as Unknown.
        return JsonConvert.DeserializeObject<CommandRequest>(jsonData);
    }
}

/// <summary>
/// A response from the plugin.
/// Result is only relevant for 'RunStep' command.
/// </summary>
public class CommandResponse
{
    /// <summary>
    /// Was the command accepted by the plugin
    /// </summary>
    public bool Accepted { get; set; }

    /// <summary>
    /// The response details (e.g. for an error)
    /// </summary>
    public string Details { get; set; }

    /// <summary>
    /// Vision result details (only for 'RunStep')
    /// </summary>
    public VisionStepResult StepResult { get; set; }

    /// <summary>
    /// Whether the server is ready to get commands (only for 'IsServerReady')
    /// </summary>
    public bool IsReady { get; set; }

    /// <summary>
    /// Has the process loaded successfully (only for 'HasLoadedSuccessfully')
    /// </summary>
    public bool HasLoadedSuccessfully { get; set; }

    /// <summary>
    /// The command that was requested
    /// </summary>
    public SupportedCommands Command { get; set; }

    /// <summary>
    /// Construct a CommandResponse with the value for the 'Accepted' property
    /// </summary>
    /// <param name="accepted">Whether the command was accepted</param>
    /// <param name="details">The details from the plugin</param>
    /// <param name="command">The command initiating the response</param>
    /// <param name="stepResult">The vision step data</param>
    /// <param name="isReady">Is the server ready</param>
    /// <param name="hasLoadedSuccessfully">Is the process done loading</param>
    public CommandResponse(bool accepted, string details = "", SupportedCommands command = SupportedCommands.Unknown, VisionStepResult stepResult = null, bool isReady = false, bool hasLoadedSuccessfully = false)
    {
        // Properties are settable, so Newtonsoft.Json still calls this constructor with any
        // matching fields and then assigns the rest; omitted JSON fields keep these parameter
        // defaults.
        IsReady = isReady;
        Details = details;
        // Defaults to Unknown so that a response built without naming its command is not mistaken
        // for a RunStep reply.
        Command = command;
        Accepted = accepted;
        StepResult = stepResult;
        HasLoadedSuccessfully = hasLoadedSuccessfully;
    }

    /// <summary>
    /// Convert a response to json
    /// </summary>
    /// <param name="prettyFormat">Whether to present a pretty format</param>
    /// <returns></returns>
    public string ToJson(bool prettyFormat = false)
    {
        // Null StepResult is written as an explicit null, since no NullValueHandling setting is
        // passed.
        return JsonConvert.SerializeObject(this, prettyFormat ? Formatting.Indented : Formatting.None);
    }

    /// <summary>
    /// Deserializes the object into the class itself
    /// </summary>
    /// <param name="jsonData">JSON string</param>
    /// <returns></returns>
    public static CommandResponse FromJson(string jsonData)
    {
        return JsonConvert.DeserializeObject<CommandResponse>(jsonData);
    }
}
