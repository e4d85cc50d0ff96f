using IDEA.Vision.Models;
using VisionRunner.Models.Commands;
using VisionRunner.Models.Results;
using Xunit;

namespace VisionRunner.Models.Tests;

/// <summary>
/// A request and a response through their JSON round trips
/// </summary>
public class MessageTests
{
    /// <summary>
    /// A request keeps its command, as its number, and every step option
    /// </summary>
    [Fact]
    public void RequestRoundTripKeepsCommandAndOptions()
    {
        var options = new StepRunningOptions { ModelName = "model", ProcName = "proc", VstepName = "step", Nest = 2 };
        var json = new CommandRequest(SupportedCommands.UpdateContext, options).ToJson();

        var read = CommandRequest.FromJson(json);

        Assert.Contains("\"Command\":8", json);
        Assert.Equal(SupportedCommands.UpdateContext, read.Command);
        Assert.Equal("model", read.StepRunProps.ModelName);
        Assert.Equal("proc", read.StepRunProps.ProcName);
        Assert.Equal("step", read.StepRunProps.VstepName);
        Assert.Equal(2, read.StepRunProps.Nest);
        Assert.Null(CommandRequest.FromJson(new CommandRequest(SupportedCommands.Quit).ToJson()).StepRunProps);
    }

    /// <summary>
    /// A response keeps its fields and its vision step result
    /// </summary>
    [Fact]
    public void ResponseRoundTripKeepsStepResult()
    {
        var result = new VisionStepResult(true, "found", new TransportableVisionStepResult());
        var json = new CommandResponse(true, "done", SupportedCommands.RunStep, result).ToJson();

        var read = CommandResponse.FromJson(json);

        Assert.True(read.Accepted);
        Assert.Equal("done", read.Details);
        Assert.Equal(SupportedCommands.RunStep, read.Command);
        Assert.True(read.StepResult.Passed);
        Assert.Equal("found", read.StepResult.Details);
        Assert.NotNull(read.StepResult.DetailedResult);
    }
}
