/// <summary>
/// Base of the overlay marks (grip, snap marker, crosshair) that only draw and are never picked
/// or stored.
/// </summary>
internal abstract class ComponentBase : ISelectable
{
}
