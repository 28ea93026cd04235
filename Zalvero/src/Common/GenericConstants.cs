/*
 * Holds ProgressStep, a shared integer constant of 128.
 */
namespace Zalvero.Common;

public static class GenericConstants
{
    public const int ProgressStep = 128;
}
