/*
 * Mutable class, compared by reference, describing a categorized detection with levels.
 */
namespace EvdaDor.Bitdender.Client;

public class ParanoidDetection
{
    public string Name { get; set; }
    public ParanoidDetectionCategory Category { get; set; }
    public int MinLevel { get; set; }
    public int HeurId { get; set; }
}
