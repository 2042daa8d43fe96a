/*
 * Four layouts: normal or special, each with one or two buttons.
 */
namespace ZendaRa
{
    public enum UiLayoutType
    {
        normal_oneBtn,
        normal_twoBtn,
        special_oneBtn,
        special_twoBtn
    }
}
