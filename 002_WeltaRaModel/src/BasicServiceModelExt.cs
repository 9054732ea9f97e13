/*
 * Turns a property lambda into the property's name and raises PropertyChanged on the model with
 * it. The lambda is only inspected, never run.
 */
using System;
using System.Linq.Expressions;
namespace WeltaRa.Model
{
    /// <summary>  
    ///     基类扩展
    /// </summary>  
    public static class BasicServiceModelExt
    {
        /// <summary>
        ///     属性更改
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="TProperty"></typeparam>
        /// <param name="propertyChangedBase"></param>
        /// <param name="expression"></param>
        public static void RaisePropertyChanged<T, TProperty>(this T propertyChangedBase,
            Expression<Func<T, TProperty>> expression) where T : BaseModel
        {
            var memberExpression = expression.Body as MemberExpression;
            if (memberExpression != null)
            {
                var name = memberExpression.Member.Name;
                propertyChangedBase.RaisePropertyChanged(name);
            }
            else
            {
                // Reached when the lambda body is not a member access, for example x =>
                // (object)x.Sort, whose body is a conversion node.
                throw new NotImplementedException();
            }
        }
    }
}
