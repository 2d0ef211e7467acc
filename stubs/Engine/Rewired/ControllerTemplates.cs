// Stand-in for Rewired's controller-template interfaces (IControllerTemplate, IControllerTemplateAxis)
// that src/Rewired/IFlightPedalsTemplate.cs builds on.
namespace Rewired
{
    public interface IControllerTemplate { }

    public interface IControllerTemplateAxis { }
}
