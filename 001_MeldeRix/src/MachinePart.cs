/*
 * Serializable list of machine parts, from tool pieces through stock, fixture and machine.
 */
namespace MeldeRix
{
[System.Serializable]
public enum MachinePart
{
    Tool,
    Holder,
    Arbor,
    Shaft,
    Flute,
    Stock,
    Workpiece,
    Fixture,
    Machine,
    TailStock
}

}
