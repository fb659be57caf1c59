/*
 * Fills a world detail panel: Start sets the fixed captions from TermDefinition, and SetData
 * writes one GameWorld's name, period, version and comment. Every label is optional, so an
 * unassigned field is skipped rather than dereferenced.
 */
using UnityEngine;
using FennoRo.RPC;

public class WorldDetailView : MonoBehaviour {
	[SerializeField] private SpriteText worldNameLabel;
    [SerializeField] private SpriteText worldName;
    [SerializeField] private SpriteText worldDateLabel;
    [SerializeField] private SpriteText worldDate;
	[SerializeField] private SpriteText worldVersionLabel;
    [SerializeField] private SpriteText worldVersion;
    [SerializeField] private SpriteText worldComment;
	
	// Use this for initialization
	void Start () {
        if (worldNameLabel != null) {
            worldNameLabel.Text = TermDefinition.Instance.WorldName;
        }
        if (worldDateLabel != null) {
            worldDateLabel.Text = TermDefinition.Instance.WorldPeriod;
        }
		if (worldVersionLabel != null) {
			worldVersionLabel.Text = TermDefinition.Instance.GameVersion;
        }
	}

    public void SetData(GameWorld world)
    {
        if (worldName != null) {
            worldName.Text = world.WorldName;
        }
        if (worldDate != null) {
            worldDate.Text = world.WorldPeriod;
        }
        if (worldVersion != null) {
            worldVersion.Text = world.GameVersion;          
        }
        if (worldComment != null) {
            // A maintenance comment takes priority: when MaintenanceComment is set, the world's
            // normal comment is not shown; when it is null, WorldComment is.
            worldComment.Text = world.MaintenanceComment != null ? world.MaintenanceComment : world.WorldComment;
        }
    }
}
