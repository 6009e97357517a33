/*
 * Public view type whose behaviour all comes from its base class.
 */
namespace Views
{
    using __n1430456c7c80cb488f3b721b;

    public class RecordView : fb48128b0109419d8ea2331bb3e0f4a6
    {
        public RecordView()
        {
        }
    }
}
