/*
 * Holds a public list of SolarInfo entries, exposed through TSRootBehaviour<SolarInfoController>.
 */
using System.Collections.Generic;
using UnityEngine;

public class SolarInfoController : TSRootBehaviour<SolarInfoController> {
    public List<SolarInfo> solarInfos;
}
