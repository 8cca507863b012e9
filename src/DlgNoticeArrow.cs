/*
 * A panel that holds references to one anchor root and four arrow objects, for targets, enemies,
 * boss enemies and team members.
 */
using UnityEngine;

public class DlgNoticeArrow : DlgPanel
{
    public Transform            _anchorRoot;

    public GameObject           _targetArrow;
    public GameObject           _enemyArrow;
    public GameObject           _enemyBossArrow;
    public GameObject           _teamMemArrow;
}
