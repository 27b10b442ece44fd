<?xml version="1.0"?>
<!-- An image's page, imageS.html, for the parameter serial: the image, its descriptions and a link back to its slide -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
	xmlns:xsi="http://www.w3.org/2001/XMLSchema-instance" exclude-result-prefixes="xsi">
	<xsl:include href="Parts.xslt"/>
	<xsl:param name="serial"/>
	<xsl:variable name="images" select="'img'"/>
	<xsl:variable name="notes" select="false()"/>

	<xsl:template match="/">
		<xsl:for-each select="*/Image[Serial = $serial]">
			<xsl:call-template name="page">
				<xsl:with-param name="title" select="Description"/>
				<xsl:with-param name="body">
					<p><img src="{translate(PathName, '\', '/')}" alt="{Description}"/></p>
					<p><xsl:value-of select="Description"/></p>
					<p><xsl:value-of select="LongDescription"/></p>
					<p><a href="slide{@Slide}.html">Back to the slide</a></p>
				</xsl:with-param>
			</xsl:call-template>
		</xsl:for-each>
	</xsl:template>
</xsl:stylesheet>
