/*
 * Navigation parameter types: a non-generic base holding an untyped payload and an optional
 * back-navigation target type, plus generic subclasses that expose the payload with its type.
 * Every payload-taking constructor ends in the two-argument base constructor.
 */
using System;

namespace CYRINO.Health.Core.Models.Dto.NavigationParams
{
    public class NavigationParameter : INavigationParameter
    {
        public NavigationParameter()
        {
        }

        public NavigationParameter(Type backNavigationTargetType) : this(null, backNavigationTargetType)
        {
        }

        public NavigationParameter(object parameter) : this(parameter, null)
        {
        }

        public NavigationParameter(object parameter, Type backNavigationTargetType)
        {
            BackNavigationTargetType = backNavigationTargetType;
            Parameter = parameter;
        }

        /// <summary>
        /// Unlike Parameter, this can be set after construction, so the back target can be changed
        /// later.
        /// </summary>
        public Type BackNavigationTargetType { get; set; }

        public object Parameter { get; }
    }

    public class NavigationParameter<TParameter> : NavigationParameter
        where TParameter : class
    {
        public NavigationParameter(TParameter param) : base(param)
        {
        }

        public NavigationParameter(TParameter param, Type backNavigationTargetType) : base(param,
            backNavigationTargetType)
        {
        }

        /// <summary>
        /// Hides the untyped base property behind a cast. Every constructor here takes a
        /// TParameter, so the cast yields null only when the payload itself is null.
        /// </summary>
        public new TParameter Parameter => base.Parameter as TParameter;

    }

    /// <summary>
    /// The second type argument must be Type or a subclass of it; its value is stored as
    /// BackNavigationTargetType.
    /// </summary>
    public class NavigationParameter<TParameter, TBackNavigationViewModelType> 
        : NavigationParameter<TParameter>
        where TParameter : class
        where TBackNavigationViewModelType : Type
    {
        public NavigationParameter(TParameter param, TBackNavigationViewModelType backNavigationTargetType) 
            : base(param,
            backNavigationTargetType)
        {
        }
    }
}
