/*
 * Exposes a solution's configuration. SolutionService just returns the solution's own
 * Configuration property.
 */
using Silver.Application;

namespace Silver.Services;

public interface ISolutionService
{
    SolutionConfiguration GetSolutionConfigurations(SilverSolution solution);
}

public class SolutionService : ISolutionService
{
    public SolutionConfiguration GetSolutionConfigurations(SilverSolution solution) => solution.Configuration;
}
