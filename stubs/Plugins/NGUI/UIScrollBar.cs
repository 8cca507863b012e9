// Replaces NGUI's UIScrollBar: a slider showing the scroll position.
public class UIScrollBar : UISlider
{
}
