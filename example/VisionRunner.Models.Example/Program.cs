using IDEA.Vision.Models;
using System;
using VisionRunner.Models.Commands;
using VisionRunner.Models.Results;

namespace VisionRunner.Models.Example;

/// <summary>
/// A client's request, the plugin's answer and an image generation request, as JSON
/// </summary>
public static class Program
{
    /// <summary>
    /// Runs the example
    /// </summary>
    public static void Main()
    {
        // The client asks for a step run.
        var options = new StepRunningOptions { ModelName = "Board", ProcName = "Top", VstepName = "Connector", Nest = 1 };
        var requestJson = new CommandRequest(SupportedCommands.RunStep, options).ToJson();
        Console.WriteLine(requestJson);

        // The plugin reads it and answers with the step's result.
        var request = CommandRequest.FromJson(requestJson);
        var result = new VisionStepResult(true, $"{request.StepRunProps.VstepName} found", new TransportableVisionStepResult());
        var responseJson = new CommandResponse(true, "Step ran", request.Command, result).ToJson();
        Console.WriteLine(responseJson);

        // The client reads the answer.
        var response = CommandResponse.FromJson(responseJson);
        Console.WriteLine($"{response.Command}: accepted {response.Accepted}, passed {response.StepResult.Passed} ({response.StepResult.Details})");

        // The client asks for an image marking the passed and failed steps.
        var props = new ImageGenerationProps(new[] { new SingleStepRunningData("Connector", 1) }, new[] { new SingleStepRunningData("Screw", 2) }, "board.png", 2, 12);
        var generate = new CommandRequest(SupportedCommands.GenerateImage, StepRunningOptions.CreateImageGenerationOptions("Board", "Top", props));
        Console.WriteLine(CommandRequest.FromJson(generate.ToJson()).ToJson(true));
    }
}
