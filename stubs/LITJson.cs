// Stand-in for LitJson (namespace LITJson): pic_ro, pic_UP_Down_move and pingtuOP import it and use
// nothing from it, so one empty type only gives the namespace a member.
namespace LITJson
{
    public class JsonData
    {
    }
}
