/*
 * One queued achievement update: an id, a percent, and whether it replaces the progress or adds to
 * it.
 */
using UnityEngine;

public class ReportOperation
{
    public string id = string.Empty;
    public double percentProgress = 0;
    public bool isOverride = false;

    public ReportOperation(string id, double percentProgress, bool isOverride = false) {
        this.id = id;
        this.percentProgress = percentProgress;
        this.isOverride = isOverride;
    }

    /// <summary>
    /// For 2.75, intPart is 2 and floatPart is 0.75.
    /// </summary>
    public double intPart { get { return (int)percentProgress; } }

    public double floatPart { get { return percentProgress - (int)percentProgress; } }
}
