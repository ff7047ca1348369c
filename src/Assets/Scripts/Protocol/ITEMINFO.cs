// The ITEMINFO element of the TASTYPOP use-item answer (TASTYPOP_Use_Item); nothing reads its content.
public class ITEMINFO
{
}
