using UnityEngine;

// 温顺大礼支线或者主线任务
public class DlgWelfareTaskSingle : DlgWelfareTask
{

}
