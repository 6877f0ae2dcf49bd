/*
 * Permission commands valued by character codes 'a', 'b' and 'c'.
 */
namespace Qualero.LineGene.Models
{
    public enum UserPermissionManageType
    {
        GetPermissions = 'a',
        DeletePermission = 'b',
        AddPermission = 'c'
    }
}
