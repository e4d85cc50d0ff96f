using System;
using VisionRunner.Models.Commands;
using Xunit;

namespace VisionRunner.Models.Tests;

/// <summary>
/// The option factories and the argument checks of their props
/// </summary>
public class StepRunningOptionsTests
{
    /// <summary>
    /// Image generation options carry their props and survive a request's JSON
    /// </summary>
    [Fact]
    public void ImageGenerationOptionsCarryPropsThroughJson()
    {
        var props = new ImageGenerationProps(new[] { new SingleStepRunningData("good", 1) }, new[] { new SingleStepRunningData("bad", 2) }, "out.png", 3, 12);
        var options = StepRunningOptions.CreateImageGenerationOptions("model", "proc", props);

        Assert.False(options.UseFiducial);
        Assert.Equal(0, options.Nest);
        var read = CommandRequest.FromJson(new CommandRequest(SupportedCommands.GenerateImage, options).ToJson()).StepRunProps;
        Assert.Equal("model", read.ModelName);
        Assert.Equal("proc", read.ProcName);
        Assert.False(read.UseFiducial);
        var readProps = read.ImageGenerationProps;
        Assert.Equal("good", Assert.Single(readProps.PassedStepList).Name);
        Assert.Equal(2, Assert.Single(readProps.FailedStepList).Index);
        Assert.Equal("out.png", readProps.ImagePath);
        Assert.Equal(3, readProps.RectangleThickness);
        Assert.Equal(12, readProps.NumberFontSize);
    }

    /// <summary>
    /// Paste options carry their props and keep fiducial use on
    /// </summary>
    [Fact]
    public void ImagePasteOptionsCarryProps()
    {
        var options = StepRunningOptions.CreateImagePasteOptions("model", new ImagePasteProps("from", "to"), 1);

        Assert.Equal("model", options.ModelName);
        Assert.Equal(1, options.Nest);
        Assert.True(options.UseFiducial);
        Assert.Equal("from", options.ImagePasteProps.SourceProcessName);
        Assert.Equal("to", options.ImagePasteProps.DestinationProcessName);
    }

    /// <summary>
    /// History options carry their props
    /// </summary>
    [Fact]
    public void ImageToHistoryOptionsCarryProps()
    {
        var options = StepRunningOptions.CreateImageToHistoryOptions("model", new ImageToHistoryProps("from", 10, ImageHistoryPasteFormat.Png, "inner"));

        Assert.Equal("model", options.ModelName);
        Assert.Equal("from", options.ImageToHistoryProps.SourceProcessName);
        Assert.Equal(10, options.ImageToHistoryProps.MaxImagesInFolder);
        Assert.Equal(ImageHistoryPasteFormat.Png, options.ImageToHistoryProps.PasteFormat);
        Assert.Equal("inner", options.ImageToHistoryProps.ExplicitFolderNamePath);
    }

    /// <summary>
    /// Image generation props refuse missing lists and an empty path
    /// </summary>
    [Fact]
    public void ImageGenerationPropsRefuseMissingArguments()
    {
        var steps = new SingleStepRunningData[0];

        Assert.Equal("passedSteps", Assert.Throws<ArgumentException>(() => new ImageGenerationProps(null, steps, "out.png", 1, 1)).ParamName);
        Assert.Equal("failedSteps", Assert.Throws<ArgumentException>(() => new ImageGenerationProps(steps, null, "out.png", 1, 1)).ParamName);
        Assert.Equal("imagePath", Assert.Throws<ArgumentException>(() => new ImageGenerationProps(steps, steps, "", 1, 1)).ParamName);
    }

    /// <summary>
    /// Paste props refuse an empty source or destination
    /// </summary>
    [Fact]
    public void ImagePastePropsRefuseEmptyNames()
    {
        Assert.Equal("sourceProcessName", Assert.Throws<ArgumentException>(() => new ImagePasteProps("", "to")).ParamName);
        Assert.Equal("destinationProcessName", Assert.Throws<ArgumentException>(() => new ImagePasteProps("from", "")).ParamName);
    }

    /// <summary>
    /// History props refuse an empty source and an undefined format, and accept Bmp
    /// </summary>
    [Fact]
    public void ImageToHistoryPropsCheckSourceAndFormat()
    {
        Assert.Equal("sourceProcessName", Assert.Throws<ArgumentException>(() => new ImageToHistoryProps("", 1, ImageHistoryPasteFormat.Png)).ParamName);
        Assert.Equal("pasteFormat", Assert.Throws<ArgumentException>(() => new ImageToHistoryProps("from", 1, (ImageHistoryPasteFormat)7)).ParamName);
        Assert.Equal(ImageHistoryPasteFormat.Bmp, new ImageToHistoryProps("from", 1, ImageHistoryPasteFormat.Bmp).PasteFormat);
    }
}
