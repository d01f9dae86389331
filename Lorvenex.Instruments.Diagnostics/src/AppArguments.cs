/*
 * Holds the command-line options parsed by the CommandLine library and builds their usage text,
 * headed by the application title and followed by any parsing errors.
 */
using CommandLine;
using CommandLine.Text;

namespace Lorvenex.Instruments.Diagnostics;

public class AppArguments
{
    public static string AppTitle => Lorvenex.Windows.MainApplication.AppTitle;

    /// <summary>
    /// A single shared instance, created when the class is first used.
    /// </summary>
    public static AppArguments Current { get; } = new AppArguments();


    /// <summary>
    /// Show only the UARTLogger window
    /// </summary>
    [Option('u', "uart-logger", HelpText = "Show only the UARTLogger window.")]
    public bool UARTLogger { get; set; }

    [Option('h', "help", HelpText = "Show usage.")]
    public bool Help { get; set; }


    public string GetUsage(ParserResult<AppArguments> result)
    {
        // AutoBuild passes its default help text to CreateUsage for adjustment before returning
        // it.
        return HelpText.AutoBuild(result, t => CreateUsage(result, t));
    }


    private HelpText CreateUsage(ParserResult<AppArguments> result, HelpText text)
    {
        text.Heading = AppTitle;
        // A width of 1000 columns keeps option descriptions from wrapping onto new lines.
        text.MaximumDisplayWidth = 1000;
        text.AdditionalNewLineAfterOption = false;
        return HelpText.DefaultParsingErrorsHandler(result, text);
    }

}
